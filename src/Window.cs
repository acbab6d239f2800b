/*
 * Hides an exit menu at start and quits the application on Escape only while isOpen is true.
 * SetMenu switches the menu's renderers and colliders at once but sets isOpen half a second later.
 * A counter also ticks once per second.
 */
using UnityEngine;
using System.Collections;

public class Window : MonoBehaviour 
{
	[SerializeField]
	Renderer[] ren;

	[SerializeField]
	Collider[] col;

	int time;

	public bool isOpen;

	// Use this for initialization
	void Start () 
	{
		SetMenu(false);
		InvokeRepeating("GetTime",0,1);
	}

	void GetTime()
	{
		time++;
	}

	void SetMenu(bool en)
	{
		print("isOpen = " + isOpen);
		for(int i = 0; i< ren.Length; i++)
		{
			ren[i].enabled = en;
		}

		for(int i = 0; i< col.Length; i++)
		{
			col[i].enabled = en;
		}

		StartCoroutine(GetTrue(en));
	}

	void Close()
	{
		SetMenu(false);
	}

	void Quit()
	{
		if(isOpen)
		{
			Application.Quit();
		}
	}

	IEnumerator GetTrue(bool en)
	{
		yield return new WaitForSeconds(0.5f);
		// Until this runs, isOpen keeps its previous value, so Escape acts on the old state for
		// that half second.
		isOpen = en;
	}

	// Update is called once per frame
	void Update () 
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Quit();
		}
	}
}
