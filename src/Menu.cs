using UnityEngine;

/// <summary>
/// Main Menu class
/// </summary>
public class Menu : MonoBehaviour {
	
	public Button[] buttons;
	public Enum[] enums;
	
	public Camera guiCamera;
	
	[SerializeField]
	float editorWidth;
	[SerializeField]
	float editorHeight;
	[SerializeField]
	float editorOrthographicSize;
	float scaleing;
	float needScaleing;
	
	[SerializeField]
	Transform guiObjects;
	
	Vector3 mousePosition = Vector3.zero;
	Vector3 mouseStartPosition = Vector3.zero;
	Vector3 mouseSpeed = Vector3.zero;
	
	/// <summary>
	/// Gets the mouse world position.
	/// </summary>
	/// <value>
	/// The mouse world position.
	/// </value>
	public Vector3 MouseWorldPosition{
		get{
			
			// Updated only while the button is held; otherwise the last position is returned.
			if(Input.GetMouseButton(0)&& ControllerGenerator.gameController.isMouseControll){
				mousePosition = guiCamera.ScreenToWorldPoint(Input.mousePosition);
			}
			
			return mousePosition;
		}
	}
	
	/// <summary>
	/// Gets the mouse world speed.
	/// </summary>
	/// <value>
	/// The mouse world speed.
	/// </value>
	public Vector3 MouseWorldSpeed{
		get{
			return mouseSpeed;
		}
	}
	public bool MouseIsMove{
		get{
			return MouseWorldSpeed!=Vector3.zero;
		}
	}
	
	/// <summary>
	/// get button by name. if have no button with this name return null.
	/// </summary>
	/// <param name='name'>
	/// name
	/// </param>
	/// <returns>
	/// Button
	/// </returns>
	public Button button(string name){
		Button result=null;
		
		// The first match wins; null or destroyed entries are skipped.
		foreach(Button butn in buttons)
			if(butn && butn.ButtonName == name){
				result = butn;
				break;
			}
		
		if(result == null){
			Debug.LogWarning("there is no button named " + name);
		}
		
		return result;
	}
	
	public bool isLandscape;
	
	/// <summary>
	/// Gets the design aspect ratio
	/// </summary>
	void Awake(){
		// Design aspect ratio, e.g. 1280 by 720 gives about 1.78.
		scaleing = editorWidth/editorHeight;
	}
	
	/// <summary>
	/// if screen is portrait then rotate our gui
	/// if gui is bigger then design screen our rect screen rect then do  resize.
	/// </summary>
	void Start(){
		
		// A square screen counts as portrait.
		isLandscape =  guiCamera.GetScreenWidth()>guiCamera.GetScreenHeight();
		
		float screenScale=1;
		if(isLandscape){
			
			needScaleing = guiCamera.GetScreenWidth()/guiCamera.GetScreenHeight();
			
			// On a screen narrower than the design, the camera size is kept and child x positions
			// are pulled in by needScaleing/scaleing, e.g. 1.33/1.78 ≈ 0.75. On a wider screen,
			// orthographicSize shrinks instead, e.g. by 1.78/2.0 ≈ 0.89.
			screenScale = needScaleing<scaleing? 1 : scaleing/needScaleing;
			
			if(screenScale == 1){
				for(int i=0; i<guiObjects.childCount; i++){
					Vector3 pos = guiObjects.GetChild(i).localPosition;
					float scale = needScaleing/scaleing;
					guiObjects.GetChild(i).localPosition = new Vector3(scale*pos.x, pos.y, pos.z);
				}
			}
		}else{
			// In portrait the GUI is turned -90° so its width runs along the screen height; the
			// camera size grows by height/width.
			guiObjects.localRotation = Quaternion.Euler(0,0,-90);
			
			needScaleing = guiCamera.GetScreenHeight()/guiCamera.GetScreenWidth();
			screenScale = needScaleing;
			
			if(needScaleing<scaleing){
				for(int i=0; i<guiObjects.childCount; i++){
					Vector3 pos = guiObjects.GetChild(i).localPosition;
					float scale = needScaleing/scaleing;
					guiObjects.GetChild(i).localPosition = new Vector3(scale*pos.x, pos.y, pos.z);
				}
			}
		}
		
		guiCamera.orthographicSize = editorOrthographicSize * screenScale;
	}
	
	void Update(){
		if(Input.GetMouseButtonDown(0)&& ControllerGenerator.gameController.isMouseControll){
			mouseStartPosition = MouseWorldPosition;
		}
		
		if(Input.GetMouseButton(0)&& ControllerGenerator.gameController.isMouseControll){
			
			// This is the displacement over one frame, not divided by time. It keeps its last
			// value after release.
			mouseSpeed = MouseWorldPosition - mouseStartPosition;
			mouseStartPosition = mousePosition;
		}
		
		if(Input.GetKeyDown(KeyCode.Escape)){
			Back ();
		}
	}
	
	[SerializeField]
	Window window;
	Window _window;
	void Back(){
		_window =  window;
		
		// Outside the "Menu" scene, Escape loads the previous build index; inside it, the window
		// is opened.
		if(Application.loadedLevelName != "Menu"){
			ControllerGenerator.gameController.SendMessage("LoadLevel", Application.loadedLevel-1);
		}else{
			OpenWindow ();
		}
	}
	
	void GoMenu(){
		ControllerGenerator.gameController.SendMessage("LoadLevel", "Menu");
	}
	
	void Reload(){
		ControllerGenerator.gameController.isPaused = false;
		ControllerGenerator.gameController.shooter.CancelGetReset();
		
		ControllerGenerator.gameController.SendMessage("LoadLevel", Application.loadedLevel);
	}
	
	void Play(){
		ControllerGenerator.gameController.SendMessage("LoadLevel", "Levels");
	}
	
	void OpenWindow(){
		_window = window;
		_window.SendMessage("SetMenu", true);
	}
	
}
