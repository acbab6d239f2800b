/*
 * Keeps one GameController alive across scene loads, holding sound settings, per-level score and
 * star progress, and camera fitting for the screen orientation. A level change runs a coroutine
 * that shows the preloader overlay and, in the "Game" scene, may first play a shot through Chidem.
 * It then stores the target in LevName or LevNumber and loads the "Unloader" scene, whose
 * UnloadAssets script reads those fields to load the real scene. Update keeps the main camera
 * reference, orientation and the mute state of every AudioSource on this object current.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameController : MonoBehaviour {
    public int[] halpCunts;
    public LayerMask spiderWeb;
    public GameObject checkSphere;
    public Camera gameGUICamera;
    public Camera ropFrontCamera;
    public Camera mainCam;
    private Camera mainCamera;
    /// <summary>
    /// Set in SetCameraData; when true, Update re-runs AutoRotateCamera every frame so a resized
    /// editor game view is followed.
    /// </summary>
    private static bool isEditor;
    public static bool isLandscape;
    public int score;
    public int starsCount;
    public int throughCount;
    public TextMesh bestSetText;
    public TextMesh scoreText;
    public TextMesh starsText;
    public int leveleNumber;
    public bool isPaused;
    [System.NonSerialized]
    public bool IsFirsTimeLoaded;
    public bool SoundOn;
    /// <summary>
    /// Last SoundOn value pushed to the audio sources; Update compares it with SoundOn to apply
    /// changes only once.
    /// </summary>
    private bool soundOn;
    [System.NonSerialized]
    public Shooter shooter;
    [System.NonSerialized]
    public float soundVolume;
    [System.NonSerialized]
    public RopeController ropeController;
    public bool isMouseControll;
    [SerializeField]
    private Preloader preloader;
    public float minDisplacementForUp = 0.1f;
    /// <summary>
    /// Reference resolution given as landscape; SetCameraData swaps it into startWidth and
    /// startHeight when the screen is portrait.
    /// </summary>
    public static int width = 1024;
    public static int height = 576;
    public int startWidth = 1024;
    public int startHeight = 576;
    public float fieldOfView = 60;
    [System.NonSerialized]
    public float Sqale = 1;
    public int TotalStarsCount = 100;
    public int maxThroughCount = 3;
    public int maxLevelCount = 16;

    private void LoadLevel(string levelName) {
        StartCoroutine(GetLoadLevel(levelName));
    }
    private void LoadLevel(int levelMunber)
    {
        StartCoroutine(GetLoadLevel(levelMunber));
    }
    /// <summary>
    /// Only acts when the shooter has a spider: it enables flight, waits 0.3 s, then takes and
    /// animates the rope at the shooter's screen position from ropFrontCamera and fires ShootUp;
    /// otherwise it ends at once.
    /// </summary>
    private IEnumerator Chidem() {
        if(ropeController.shooter.spider) {
            Debug.LogWarning("spider");
            Vector3 pos = ropFrontCamera.WorldToScreenPoint(ropeController.shooter.transform.position);
            ropeController.shooter.spider.EnableFly();
            yield return new WaitForSeconds(0.3f);
            ropeController.Take(pos);
            ropeController.Animate(pos);
            ropeController.shooter.ShootUp();
        }
    }

    [System.NonSerialized]
    public string LevName = "GameLoader";
    public int LevNumber;

    /// <summary>
    /// The shot is skipped when leveleNumber equals maxLevelCount. The 0.1 s wait comes before
    /// loading "Unloader" and the 1 s wait after it; the coroutine keeps running across the load
    /// because this object is never destroyed.
    /// </summary>
    private IEnumerator GetLoadLevel(string levelName)
    {
        SetPriloaderState(true); 

        if (Application.loadedLevelName == "Game" && leveleNumber != maxLevelCount)
        {
            yield return StartCoroutine(Chidem());
        }

        LevName = levelName;
        LevNumber = -1;

        yield return new WaitForSeconds(0.1f);
        Application.LoadLevel("Unloader");
        yield return new WaitForSeconds(1);
        
        SetPriloaderState(false);
    }

    private IEnumerator GetLoadLevel(int levelNumber)
    {
        SetPriloaderState(true); 

        if (Application.loadedLevelName == "Game")
        {
            yield return StartCoroutine(Chidem());
        }

        // Clearing the name and storing the number makes UnloadAssets load by index.
        LevName = string.Empty;
        LevNumber = levelNumber; 

        yield return new WaitForSeconds(0.1f);
        Application.LoadLevel("Unloader");
        yield return new WaitForSeconds(1);

        SetPriloaderState(false);
    }
   

    /// <summary>
    /// Switches the preloader's renderer, camera, plane, component and collider together, then
    /// calls its OnEnable or OnDestroy method through SendMessage as a start or stop hook; the
    /// object itself is not destroyed.
    /// </summary>
    public void SetPriloaderState(bool state) {
        preloader.renderer.enabled = state;
        preloader.cam.enabled = state;
        preloader.plane.enabled = state;
        preloader.enabled = state;
        preloader.col.enabled = state;
        if (state)
            preloader.SendMessage("OnEnable");
        else
            preloader.SendMessage("OnDestroy");
    } 

    [System.NonSerialized]
    public bool inHelp;
    [System.NonSerialized]
    public bool isValide;
    public AudioClip kreluDzayn;
    [System.NonSerialized]
    public AudioSource KreluDzayn;
    public AudioClip krveluDzayn;
    [System.NonSerialized]
    public AudioSource KrveluDzayn;
  
    /// <summary>
    /// Adds a new AudioSource each call and mutes it from SoundOn at that moment; Update keeps its
    /// mute state in step afterwards.
    /// </summary>
    private void SetAudio(ref AudioSource sours, AudioClip sousrClip) {
        sours = gameObject.AddComponent<AudioSource>() as AudioSource;
        sours.clip = sousrClip;
        sours.volume = 1;
        sours.mute = !SoundOn;
    }

    /// <summary>
    /// The preloader is hidden first. A missing "FirsTimeLoaded" key reads as 0, so the first run
    /// writes SoundOn = 1 before SoundOn is read, making sound default to on.
    /// </summary>
    private void Awake () {     
        SetPriloaderState(false);

        DontDestroyOnLoad(gameObject);
        IsFirsTimeLoaded = PlayerPrefs.GetInt("FirsTimeLoaded") == 1;
        if (!IsFirsTimeLoaded) {
            PlayerPrefs.SetInt("FirsTimeLoaded", 1);
            FirstTimeSetings();
        }
        SoundOn = PlayerPrefs.GetInt("SoundOn") == 1;
         
       SetAudio(ref KreluDzayn,kreluDzayn);
       SetAudio(ref KrveluDzayn,krveluDzayn);
       
       // The AudioSource already on this object is muted from the same setting as the two added
       // ones.
       audio.mute = !SoundOn; 
    }
    private void FirstTimeSetings() {        
        PlayerPrefs.SetInt("SoundOn", 1);       
    } 

    /// <summary>
    /// Resets per-level counters and refits the camera.
    /// </summary>
    public void OnAwake () {
        SetCameraData();
        starsCount = 0;
        throughCount = 0;
        AutoRotateCamera();
    }

    private void Start() {
        leveleNumber = 1;
        // Keeps the starting volume of the object's own AudioSource.
        soundVolume = audio.volume; 
        Screen.showCursor = isMouseControll;
    }
  
    private void Update () {
        // The camera reference goes null when its scene unloads, so it is fetched again.
        if (!mainCamera) 
            SetCameraData();
        if (isEditor)
            AutoRotateCamera();
        if (soundOn != SoundOn) {
            soundOn = SoundOn;
            AudioSource[] sours = GetComponents<AudioSource>();
            foreach (AudioSource sour in sours) {
                sour.mute = !SoundOn;
            }
        }
    }
    /// <summary>
    /// Unlocks the next level only on the call where throughCount equals maxThroughCount; e.g.
    /// level 3 with max 3 writes OpenedLevelCound = 4 on the third call if the stored value is
    /// below 4.
    /// </summary>
    private void SetThroughCount() {
        throughCount++;
        print("throughCount = " + throughCount);
        if (throughCount == maxThroughCount && (PlayerPrefs.GetInt("OpenedLevelCound") < leveleNumber + 1))
            PlayerPrefs.SetInt("OpenedLevelCound", leveleNumber + 1);
    }

    /// <summary>
    /// Each call adds points and one star, refreshes the texts set by SetText, and stores per-level
    /// best score and stars only when higher; e.g. with BestScore2 = 50 and score reaching 70 on
    /// level 2, 70 is written.
    /// </summary>
    private void SetScore(int _score) {
        print("score");
        score += _score;
        starsCount++;
        scoreText.text = "Score - " + score;
        starsText.text = "Stars - " + starsCount;
        if (PlayerPrefs.GetInt("BestScore" + leveleNumber) < score)
            PlayerPrefs.SetInt("BestScore" + leveleNumber, score);
        if (PlayerPrefs.GetInt("Stars_" + leveleNumber) < starsCount)
            PlayerPrefs.SetInt("Stars_" + leveleNumber, starsCount);
    }
    /// <summary>
    /// Called from GuiCamera after it zeroes score; stars restart at 0 and the best score is read
    /// from PlayerPrefs for the current level.
    /// </summary>
    public void SetText(TextMesh bestSetText, TextMesh scoreText, TextMesh starsText) {
        this.bestSetText = bestSetText;
        this.scoreText = scoreText;
        this.starsText = starsText;
        starsCount = 0;
        bestSetText.text = "Best Score - " + PlayerPrefs.GetInt("BestScore" + leveleNumber);
        scoreText.text = "Score - " + score;
        starsText.text = "Stars - " + starsCount;
    }

    /// <summary>
    /// mainCam is preferred over Camera.mainCamera, and the camera's current field of view becomes
    /// the base that AutoRotateCamera scales.
    /// </summary>
    private void SetCameraData() {
        isEditor = (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor);
        isLandscape = Screen.width > Screen.height;
        if (mainCam)
            mainCamera = mainCam;
        else
            mainCamera = Camera.mainCamera;
        if (mainCamera != null)
            fieldOfView = mainCamera.fieldOfView;
        if (isLandscape) {
            startWidth = width;
            startHeight = height;
        }
        else {
            startWidth = height;
            startHeight = width;
        }
    }
    /// <summary>
    /// Portrait rolls the camera 90° and multiplies the base FOV by Screen.height / Screen.width.
    /// Landscape divides it by the screen aspect over the reference aspect: 1280x720 against
    /// 1024x576 gives k = 1 and no change, while 1024x768 gives 1.333 / 1.778 = 0.75, so 60 becomes
    /// 80.
    /// </summary>
    private void AutoRotateCamera () {      
        isLandscape = Screen.width > Screen.height;
        if (!isLandscape) {
            int width = Screen.height;
            int height = Screen.width;
            float k = (float)width / height;
            if (mainCamera != null) {
                mainCamera.fieldOfView = fieldOfView * k;
                mainCamera.transform.localRotation = Quaternion.Euler(0, 0, 90);
            }
            Sqale = k;
        }
        else {
            int width = Screen.width;
            int height = Screen.height;
            float k = (float)width / height / ((float)startWidth/startHeight);
            Sqale = 1;
            if (mainCamera != null) {
                mainCamera.fieldOfView = fieldOfView / k;
                mainCamera.transform.localRotation = Quaternion.Euler(0, 0, 0);
            }
        }
    }
    
}
