/*
 * Spawns the prefab Levels/Prefabs/Level_N for the controller's level number and, only in the Game
 * scene, calls the controller's OnAwake.
 */
using UnityEngine;

public class LevelLoader : MonoBehaviour 
{
	void Start () 
	{
		Instantiate(Resources.Load("Levels/Prefabs/Level_" + ControllerGenerator.gameController.leveleNumber));
		if(Application.loadedLevelName == "Game")
		{
			SetCamera();
		}
	}
	
	void SetCamera ()
	{
		ControllerGenerator.gameController.OnAwake();
	}

	void Update () 
	{
	}
}
