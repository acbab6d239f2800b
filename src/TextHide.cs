/*
 * Hands this renderer to the scene's DestroySplash as txt1, or txt2 if txt1 is set; with no splash
 * it just shows itself.
 */
using UnityEngine;

public class TextHide : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		DestroySplash ds = FindObjectOfType(typeof(DestroySplash)) as DestroySplash;
		if(!ds)
		{
			renderer.enabled = true;
		}
		else
		{
			if(!ds.txt1)
			{
				ds.txt1 = renderer;
			}
			else
			{
				ds.txt2 = renderer;
			}
		}
	}
}
