/*
 * Hands the scene's GUI camera and score texts to the persistent GameController on load. In the
 * "Game" scene it mutes the controller's AudioSource while enabled and restores the saved volume
 * on destroy.
 */
using UnityEngine;

public class GuiCamera : MonoBehaviour {
    public TextMesh BestSetText;
    public TextMesh ScoreText;
    public TextMesh StarsText;
    private float startVolume;

    void Awake () {
        ControllerGenerator.gameController.gameGUICamera = camera;
        // Zeroed before SetText so the score text starts at 0.
        ControllerGenerator.gameController.score = 0;
        BestSetText.text = "Best Score - " + PlayerPrefs.GetInt("BestScore" + ControllerGenerator.gameController.leveleNumber);
        if (Application.loadedLevelName == "Game" && ScoreText!=null)
        ControllerGenerator.gameController.SetText(BestSetText, ScoreText, StarsText);
    }
    private void OnEnable() {
        if (Application.loadedLevelName == "Game") {
            // Volume saved before zeroing so OnDestroy can restore it.
            startVolume = ControllerGenerator.gameController.audio.volume;
            ControllerGenerator.gameController.audio.volume = 0;
        }
    }
    private void OnDestroy() {
        if (Application.loadedLevelName == "Game") {
            print("OnDestroy");
            ControllerGenerator.gameController.audio.volume = startVolume;
        }
    }
    private void Start() {

    }
}
