/*
 * Adds up the stars saved for each level in PlayerPrefs, updating the completion message every
 * 0.07 seconds, then stores the total on the controller; Close returns to Levels and removes this
 * object.
 */
using UnityEngine;
using System.Collections;

public class GameComplite : MonoBehaviour 
{
	public TextMesh txt;
	public Button3D buttonInfo;

	int starsCounts;

	// Use this for initialization
	IEnumerator Start () 
	{
		starsCounts = 0;
		yield return new WaitForEndOfFrame();
		for(int i = 1;i<=ControllerGenerator.gameController.maxLevelCount;i++)
		{
			// A level with no saved key adds 0.
			starsCounts+=PlayerPrefs.GetInt("Stars_"+i);
			txt.text = "The game is complete ," + "\n" + "total stars count is "  + starsCounts;
			yield return new WaitForSeconds(0.07f);
		}

		ControllerGenerator.gameController.TotalStarsCount = starsCounts;
	}
	
	void Close()
	{
		ControllerGenerator.gameController.SendMessage("LoadLevel","Levels");
		Destroy(gameObject);
	}
}
