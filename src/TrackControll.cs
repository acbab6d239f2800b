using UnityEngine;

public class TrackControll : MonoBehaviour {
	public float destroyTime=10;
	// Use this for initialization
	void Start () {
		// The trail removes itself after destroyTime seconds, even after being detached from its
		// spider.
		DestroyObject(gameObject,destroyTime);
	}
}
