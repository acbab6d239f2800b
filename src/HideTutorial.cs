using UnityEngine;

public class HideTutorial : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		// The tutorial object exists only on desktop; mobile builds remove it at start.
		if(Application.platform == RuntimePlatform.Android||Application.platform == RuntimePlatform.IPhonePlayer)
		{	
			Destroy(gameObject);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
