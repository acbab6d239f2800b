/*
 * Shows a tutorial slideshow on this renderer: the start texture for 1.5 seconds, each tutorial
 * texture for 5 seconds, then the start texture again. Outside a game it runs at start and
 * destroys itself afterwards; in game it waits for GetStart, sets the controller's inHelp while
 * showing, and hides itself at the end. On Android and iPhone it instead removes itself and the
 * tutorial button after one frame. Return or keypad Enter jumps straight to the end state.
 */
using UnityEngine;
using System.Collections;

public class DestroySplash : MonoBehaviour 
{
	public Texture2D[] tutorials;

	public Texture stTex;

	public Renderer txt1;
	public Renderer txt2;

	public bool inGame;

	public GameObject ButtonTutorial;

	// Use this for initialization
	void Start () 
	{
		if(!inGame)
		{
			StartCoroutine("OnStart");
		}
		else
		{
			collider.enabled = false;
		}
	}

	void GetStart()
	{
		ControllerGenerator.gameController.inHelp = true;
		collider.enabled = true;
		StartCoroutine("OnStart");
	}

	IEnumerator OnStart()
	{
		if(Application.platform == RuntimePlatform.Android||Application.platform == RuntimePlatform.IPhonePlayer)
		{
			yield return null;
			if(ButtonTutorial)
			{
				Destroy(ButtonTutorial);
			}

			Destroy(gameObject);
		}
		else
		{
			renderer.enabled = true;

			if(inGame)
			{
				if(txt1)
				{
					txt1.enabled = false;
				}

				if(txt2)
				{
					txt2.enabled = false;
				}
			}

			renderer.sharedMaterial.mainTexture = stTex;
			yield return new WaitForSeconds (1.5f);
			for(int i = 0; i< tutorials.Length;i++)
			{
				renderer.sharedMaterial.mainTexture = tutorials[i];
				yield return new WaitForSeconds (5f);
			}
			
			renderer.sharedMaterial.mainTexture = stTex;

			if(txt1)
			{
				txt1.enabled = true;
			}
			
			if(txt2)
			{
				txt2.enabled = true;
			}

			if(!inGame)
			{
				Destroy(gameObject);
			}
			else
			{
				collider.enabled = false;
				ControllerGenerator.gameController.inHelp = false;
				renderer.enabled = false;
			}
		}
	}

	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Return)||Input.GetKeyDown (KeyCode.KeypadEnter))
		{
			// StopCoroutine with a name only stops coroutines started by name, which is why
			// OnStart is always started with the string form.
			StopCoroutine("OnStart");
			
			renderer.sharedMaterial.mainTexture = stTex;	
			if(txt1)
			{
				txt1.enabled = true;
			}
			
			if(txt2)
			{
				txt2.enabled = true;
			}
			
			if(!inGame)
			{
				Destroy(gameObject);
			}
			else
			{	
				collider.enabled = false;
				ControllerGenerator.gameController.inHelp = false;
				renderer.enabled = false;
			}
		}
	}
}
