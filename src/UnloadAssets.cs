/*
 * Runs in the "Unloader" scene: frees unused assets, waits 0.5 s, then loads the GameController's
 * stored target, by name when LevNumber is -1, else by index.
 */
using UnityEngine;
using System.Collections;

public class UnloadAssets : MonoBehaviour {
	IEnumerator Start () {
        GameController gc = ControllerGenerator.gameController;
        print(gc.LevName);
        print(gc.leveleNumber);
	    Resources.UnloadUnusedAssets();
	    yield return new WaitForSeconds(0.5f);
        if (gc.LevNumber == -1)
            Application.LoadLevel(gc.LevName);
        else
            Application.LoadLevel(gc.LevNumber);
	}
}
