/*
 * Treats this 3D button as under the mouse when a ray from the menu's GUI camera through the
 * cursor first hits this object's own collider, skipping layers in IgnoreLayerMask.
 */
using Leap;
using UnityEngine;

public class Button3D : Button
{
	public TextMesh text;

	LayerMask layerMask;

	[SerializeField]
	LayerMask IgnoreLayerMask;

	void Awake()
	{
		// Inverted so the raycast tests every layer except the ignored ones.
		layerMask = ~IgnoreLayerMask.value;
		base.Awake();

		if (text)
		{
			text.text = ButtonName;
		}
	}

	protected override bool GetCheck()
	{
		bool isCheck = false;
		Vector3 mp = Input.mousePosition;

		if (!menu || !menu.guiCamera)
		{
			return false;
		}

		Ray ray = menu.guiCamera.ScreenPointToRay(new Vector3(mp.x, mp.y, 0));

		RaycastHit hit;
		if (Physics.Raycast(ray, out hit, 1000, layerMask))
		{
			if (hit.collider == collider)
			{
				isCheck = true;
			}
		}
		return isCheck;
	}
}
