/*
 * Mutes or unmutes every AudioSource on this object to match the game controller's SoundOn flag,
 * reapplying only when the flag differs from the last value seen.
 */
using UnityEngine;

public class ChangeVolume : MonoBehaviour 
{

	bool soundOn;


	void Awake () 
	{
		GetChangeVolume();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(soundOn != ControllerGenerator.gameController.SoundOn)
		{
			GetChangeVolume();
		}
	}
	
	void GetChangeVolume()
	{
		soundOn = ControllerGenerator.gameController.SoundOn;
		
		foreach(var a in GetComponents<AudioSource>())
		{
			a.mute =  !ControllerGenerator.gameController.SoundOn;
		}
	}
}
