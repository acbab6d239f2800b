/*
 * Fits an orthographic camera to the screen and loops a texture animation on this renderer. Start
 * compares the screen aspect with editorWidth/editorHeight, shrinks the orthographic size on
 * landscape screens wider than that, and in portrait turns the parent by -90 degrees and scales by
 * the height-to-width ratio.
 */
using UnityEngine;

public class Preloader : MonoBehaviour 
{
	public Texture2D[] textures;
	int textereId;
	public Camera cam;

	public Renderer plane;

	public Collider col;

	float scaleing;
	float needScaleing;

	[SerializeField]
	float editorWidth = 800;
	[SerializeField]
	float editorHeight = 480;

	[SerializeField]
	float editorOrthographicSize = 50;

	bool isLandscape;

	void Awake()
	{
		scaleing = editorWidth/editorHeight;
	}

	void Start()
	{
		isLandscape = cam.GetScreenWidth() > cam.GetScreenHeight();
		float sc = 1;
		if (isLandscape)
		{

			needScaleing = (float)cam.GetScreenWidth()/(float)cam.GetScreenHeight();

			// For 800x480 against a 1920x1080 screen, 1.67 over 1.78 gives sc about 0.94.
			sc = needScaleing < scaleing ? 1: scaleing/needScaleing;
		}
		else
		{
			needScaleing = (float)cam.GetScreenHeight()/(float)cam.GetScreenWidth();

			sc = needScaleing;

			transform.parent.localRotation = Quaternion.Euler(new Vector3(0,0,-90));
		}

		cam.orthographicSize = editorOrthographicSize*sc;
	}

	void OnEnable()
	{
		// Frames switch every textures.Length/30 seconds; with 30 textures that is one frame per
		// second.
		InvokeRepeating("Repeating",0,textures.Length/30f);
	}
	
	void OnDestroy()
	{
		CancelInvoke("Repeating");
	}

	void Repeating()
	{
		renderer.sharedMaterial.mainTexture = textures[textereId];
		textereId++;
		
		if(textereId>textures.Length-1)
		{
			textereId = 0;
		}
	}
}
