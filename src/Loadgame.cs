/*
 * Drives one level-select tile: at start it reads the level's saved stars and unlock progress from
 * PlayerPrefs and shows the lock overlay and star icons to match. When GetLoadGame arrives on an
 * open tile it sets the level number and loads the Game scene.
 */
using UnityEngine;

public class Loadgame : MonoBehaviour 
{
	public TextMesh levelNumber;
	[SerializeField]
	Renderer[] stars;
	[SerializeField]
	Renderer blocked;

	public bool IsOpen;
	public int LeveleNumber;
	public int StarsCount; 

	[SerializeField]
	GameObject preloader;

	[SerializeField]
	Transform preloaderSpawn;

	int openedLevelNumber = 16;
	
	void GetLoadGame()
	{
		if(IsOpen)
		{
			ControllerGenerator.gameController.leveleNumber = LeveleNumber;
			ControllerGenerator.gameController.SendMessage("LoadLevel", "Game");
		}
	}

	void OnBlocked()
	{
		print("OnBlocked");
	}

	// Use this for initialization
	void Start () 
	{
		StarsCount = PlayerPrefs.GetInt("Stars_"+LeveleNumber);

		// Level 1 is always open; level 5, for example, opens once OpenedLevelCound is 5 or more.
		IsOpen = LeveleNumber == 1 || PlayerPrefs.GetInt("OpenedLevelCound")>= LeveleNumber ? true:false;
		blocked.enabled = !IsOpen;
		blocked.collider.enabled = !IsOpen;

		for(int i = 0;i<stars.Length;i++)
		{
			// With StarsCount 2, only stars[0] and stars[1] are shown.
			stars[i].renderer.enabled = i < StarsCount;
		}

		levelNumber.text = string.Empty + LeveleNumber;
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
