/*
 * Adds GameManager's coefCamera to the orthographic size once, when a GameManager exists.
 */
using UnityEngine;

public class LevelCamera : MonoBehaviour {

	void Awake()
	{
		if(GameManager.instance != null)
		{
			gameObject.GetComponent<Camera> ().orthographicSize += GameManager.instance.coefCamera;
		}
	}

	void Update () {
	
	}
}
