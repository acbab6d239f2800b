/*
 * Places a star over this target, facing the main camera, and moves it with the target each frame;
 * each pass-through reports a through count, while Score is awarded only the first time for that
 * star.
 */
using UnityEngine;

public class CalculateScore : MonoBehaviour 
{
	public int Score;

	public Transform starPrefab;
	public Transform star;

	public float sqale = 0.5f;

	void Start()
	{
		transform.LookAt(Camera.main.transform.position,Vector3.up);
		star = Instantiate(starPrefab) as Transform;
		star.position = transform.position;
		star.localScale = sqale*Vector3.one;
	}
	
	void OnGoThrough()
	{
		if(star)
		{
			star.SendMessage("OnCheck");
			// oneCheck on the Star stops the same star from adding its score twice.
			if(!star.GetComponent<Star>().oneCheck)
			{
				star.GetComponent<Star>().oneCheck = true;
				ControllerGenerator.gameController.SendMessage("SetScore", Score);
			}
		}
		ControllerGenerator.gameController.SendMessage("SetThroughCount", Score);
	}

	// Update is called once per frame
	void Update () 
	{
		star.position = transform.position;
	}
}
