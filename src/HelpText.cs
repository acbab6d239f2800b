/*
 * Writes the game's help description into the text mesh at start and destroys the whole help
 * object when Close is received.
 */
using UnityEngine;

public class HelpText : MonoBehaviour 
{
	public TextMesh txt;

	public Button help;
	// Use this for initialization
	void Start () 
	{
		txt.text = "The game's 3D design is integrated with "+"\n"+
			"the Leap Motion Controller. "+"\n"+
				"It will require precise motion to hit the targets "+"\n"+
					"and collect the maximum number of stars on each level. "+"\n"+
						"The goal is to send the spiders flying through "+"\n"+ 
							"the few holes in each spider web,"+"\n"+
								"and collect as many stars as possible.";
	}

	void Close()
	{
		Destroy(gameObject);
	}
	
}
