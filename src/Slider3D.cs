/*
 * Hides the label of the slider's Button3D and shows the slider Value in its own text mesh using
 * format, refreshing it only while canMove.
 */
using UnityEngine;

public class Slider3D : Slider 
{
	public TextMesh text;

	void Awake()
	{
		base.Awake();

		if(((Button3D)button).text)
		{
			((Button3D)button).text.renderer.enabled = false;
		}

		if(text)
		{
			text.text = Value.ToString(format);
		}
	}

	void Update()
	{
		base.Update();
		if(canMove)
		{
			if(text)
			{
				text.text = Value.ToString(format);
			}
		}
	}
}
