/*
 * Empty marker component; Junior and Monster check for it on collision to detect spikes.
 */
using UnityEngine;

public class Spike : MonoBehaviour {
	
	void Start () {
	
	}

	void Update () {
	
	}
}
