/*
 * Writes the game version into its Text label every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class CurrentVersion : MonoBehaviour
{
	void Awake()
	{
		
	}
	
	void Update()
	{
		this.gameObject.GetComponent<Text>().text = "ver. " + GameManager.instance.version;
	}
}
