/*
 * Adds up the stars saved for each level in PlayerPrefs, showing the running total every 0.03
 * seconds, and stores the final sum on the game controller. Everywhere except Android and iPhone
 * it first disables the rends renderers and colids colliders.
 */
using UnityEngine;
using System.Collections;

public class StarTotalCount : MonoBehaviour 
{
	public TextMesh StarsCounts;

	int starsCounts;
	
	// Use this for initialization
	IEnumerator Start () 
	{
		starsCounts = 0;
		GameController gc = ControllerGenerator.gameController;

		if(Application.platform != RuntimePlatform.Android && Application.platform !=  RuntimePlatform.IPhonePlayer)
		{
			foreach(var item in rends)
			{
				item.enabled = false;
			}

			foreach(var item in colids)
			{
				item.enabled = false;
			}
		}

		for(int i = 1;i<=gc.maxLevelCount;i++)
		{
			starsCounts+= PlayerPrefs.GetInt("Stars_"+i);
			StarsCounts.text = starsCounts.ToString();
			yield return new WaitForSeconds(0.03f);
		}
		
		ControllerGenerator.gameController.TotalStarsCount = starsCounts;
	}

	public Renderer[] rends;
	public Collider[] colids;

	void GetFacebook()
	{
		print("GetFacebook");
	}
}
