/*
 * Sets platform-dependent quality and screen mode, creates the shared GameController once in a
 * static field that other scripts reach through ControllerGenerator.gameController, then sets
 * level 1 and loads the Menu level.
 */
using UnityEngine;

public class ControllerGenerator : MonoBehaviour 
{
	public static GameController gameController;
	[SerializeField]
	GameController gc;
	// Use this for initialization
	void Awake () 
	{
		Application.runInBackground = true;

		if(Application.platform == RuntimePlatform.Android||Application.platform == RuntimePlatform.IPhonePlayer)
		{
			QualitySettings.SetQualityLevel(0);
		}
		else
		{
			Resolution[] rs = Screen.resolutions;
			// Uses the last entry of Screen.resolutions for full screen.
			Resolution r = rs[rs.Length-1];
			Screen.SetResolution (r.width,r.height,true);

			QualitySettings.SetQualityLevel(3);
			Screen.fullScreen = true;
		}

		// Only instantiates when no controller exists yet, so entering this scene again reuses the
		// existing one.
		if(!gameController)
		{
			gameController = Instantiate(gc) as GameController;
		}

		gameController.name = "GameController";

		if (Camera.mainCamera!=null)
		{
			gameController.OnAwake();
		}
		
		gameController.leveleNumber = 1;
		gameController.SendMessage ("LoadLevel", "Menu");
	}
}
