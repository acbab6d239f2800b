/*
 * Runs the in-game pause table and its buttons. Pause sends the table toward secondPosition on
 * local x and pauses the game, Close sends it back and unpauses, and Update eases it toward the
 * chosen spot each frame. It also toggles and saves sound, opens help, goes to the level list or
 * next level, and counts down the level's help uses. After pausing, GetOpen decides whether the
 * next-level button is usable and, on the last level with enough passes, shows the completion
 * screen.
 */
using UnityEngine;

public class Table : MonoBehaviour
{
	public Button buttonClose;
	
	[SerializeField]
	float speed = 5;
	
	[SerializeField]
	bool isMoved = true;
	
	[SerializeField]
	float firstPosition;
	
	[SerializeField]
	float secondPosition;

	[SerializeField]
	Vector3 firstPosVector;
	Vector3 secondPosVector;

	bool inSecondPosition;

	[SerializeField]
	Button soundSwitchButton;

	[SerializeField]
	Button getInfo;

	[SerializeField]
	Button buttonGoNext;

	[SerializeField]
	Transform HalpPrefab;

	public TextMesh TryCount; 

	public int TryCountInt = 2;

	public static int tryCount = 0;

	bool isActive;

	public Renderer txtRend;

	public Transform ComplitePrefab;

	public Menu menu;

	void Awake()
	{
		tryCount = 0;
		print("leveleNumber = " + ControllerGenerator.gameController.leveleNumber);
		// halpCunts is indexed by level number itself, so it needs an entry at each level index
		// that is played.
		TryCountInt = ControllerGenerator.gameController.halpCunts[ControllerGenerator.gameController.leveleNumber];

		if(TryCount)
		{
			TryCount.text = TryCountInt.ToString();
		}
	}

	void OnEnable()
	{
		// Handlers are attached in OnEnable and removed in OnDisable, so they work only while
		// enabled and do not stack on re-enable.
		soundSwitchButton.ButtonDown += SoundSwitch;
		
		if(getInfo)
		{
			getInfo.ButtonDown += GetInfo;
		}
	}
	
	void OnDisable()
	{
		soundSwitchButton.ButtonDown -= SoundSwitch;
		if(getInfo)
		{
			getInfo.ButtonDown -= GetInfo;
		}
	}
	
	// Use this for initialization
	void Start () 
	{
		// Both targets keep the current y and z; only x differs.
		firstPosVector = new Vector3(firstPosition,
		                             transform.localPosition.y,
		                             transform.localPosition.z);

		secondPosVector = new Vector3(secondPosition,
		                              transform.localPosition.y,
		                              transform.localPosition.z);
		}
	
	// Update is called once per frame
	void Update () 
	{
		// Clears isActive once tryCount falls to zero or below, letting TryMinus start another
		// use.
		if(isActive && TryCount && tryCount <=0)
		{
			isActive = false;
		}

		if(isMoved)
		{
			if(inSecondPosition)
			{
				// Lerp by speed*deltaTime covers part of the remaining gap each frame, so the
				// table approaches the target gradually.
				transform.localPosition = Vector3.Lerp(transform.localPosition,
				                               secondPosVector,
				                               speed*Time.deltaTime);
			}
			else
			{
				transform.localPosition = Vector3.Lerp(transform.localPosition,
				                               firstPosVector,
				                               speed*Time.deltaTime);
						
			}
		}
	}
	
	void Pause()
	{
		// GetOpen runs after a delay of about one frame.
		Invoke("GetOpen",1*Time.deltaTime);

		inSecondPosition = true;
		ControllerGenerator.gameController.isPaused = true;
	}

	void Close()
	{
		inSecondPosition = false;
		ControllerGenerator.gameController.isPaused = false;
	}
	
	void GoToLevels()
	{
		ControllerGenerator.gameController.isPaused = false;
		ControllerGenerator.gameController.SendMessage("LoadLevel", "Levels");
	}

	void GoNextLevel()
	{
		ControllerGenerator.gameController.isPaused = false;
		ControllerGenerator.gameController.shooter.CancelGetReset();
		ControllerGenerator.gameController.leveleNumber++;
		print("leveleNumber = " + ControllerGenerator.gameController.leveleNumber);
		ControllerGenerator.gameController.SendMessage("LoadLevel", "Game");
	}

	void SoundSwitch(System.Action dl, Button btton)
	{
		// "=!" assigns the negation, so this flips the flag.
		ControllerGenerator.gameController.SoundOn =! ControllerGenerator.gameController.SoundOn;
		PlayerPrefs.SetInt("SoundOn",ControllerGenerator.gameController.SoundOn ? 1:0);
		if(ControllerGenerator.gameController.SoundOn)
		{
			btton.renderer.material.mainTexture = btton.SwitchOnTexture;
		}
		else
		{
			btton.renderer.material.mainTexture = btton.SwitchOffTexture;
		}
	}

	void GetInfo(System.Action dl, Button btton)
	{
		Transform tr = Instantiate(HalpPrefab) as Transform;

		tr.GetComponent<HelpText>().help.menu = soundSwitchButton.menu;

		tr.parent = transform.parent;
		tr.localRotation = transform.localRotation;
	}

	void GetOpen()
	{
		int lvl = PlayerPrefs.GetInt("OpenedLevelCound");
		// Next is open when every pass in this level was made, or saved progress already reaches
		// the next level; e.g. on level 3 with OpenedLevelCound 4 it opens even with fewer passes.
		bool isOpen = ControllerGenerator.gameController.throughCount == ControllerGenerator.gameController.maxThroughCount? true:(lvl>=ControllerGenerator.gameController.leveleNumber+1);

		// Never offered past maxLevelCount.
		isOpen = isOpen && ControllerGenerator.gameController.leveleNumber < ControllerGenerator.gameController.maxLevelCount;

		print(lvl+"  "+ControllerGenerator.gameController.leveleNumber);

		buttonGoNext.renderer.enabled = isOpen;
		buttonGoNext.enabled = isOpen;

		GameController gc= ControllerGenerator.gameController;

		// The completion screen appears only on the last level with at least maxThroughCount
		// passes.
		if(gc.leveleNumber == gc.maxLevelCount && gc.throughCount >= gc.maxThroughCount)
		{
			PlayerPrefs.SetInt("MaxThroughCountComplite",gc.maxThroughCount);
			GameComplite();
		}
	}

	void GameComplite()
	{
		Close ();
		if(txtRend)
		{
			txtRend.enabled = false;
		}
		
		Transform tr = Instantiate (ComplitePrefab) as Transform;
		GameComplite gc = tr.GetComponent<GameComplite>();
		Quaternion rot = gc.transform.localRotation;

		// Rotation is saved and restored because setting parent keeps the world rotation, not the
		// local one.
		gc.transform.parent = ControllerGenerator.gameController.gameGUICamera.transform.FindChild("GuiObjects");
		gc.transform.localRotation = rot;
		gc.buttonInfo.menu = menu;
	}

	void TryMinus()
	{
		// A help use starts only with uses left, the game unpaused and no use active; TryCountInt
		// 2 sets tryCount to 2 and shows 1.
		if(TryCountInt > 0 && !ControllerGenerator.gameController.isPaused && !isActive )
		{
			isActive = true;
			tryCount = TryCountInt;
			TryCountInt--;
			TryCount.text = TryCountInt+string.Empty;
		}
	}
}
