/*
 * Opening story scene: on start it hides the shutter when a GameManager exists, and its close
 * button starts level 1 with game music.
 */
using UnityEngine;
using UnityEngine.UI;

public class Cartoon : MonoBehaviour 
{
	
    private void Start()
    {
		if (GameManager.instance != null)
		{
			GameManager.instance.SetActiveScene();
	        MenuManager.instance.shutter.Hide(0f, null);
		}
    }
    

	public void BT_Close()
	{
		GameManager.instance.currentLevel = 1;
		GameManager.instance.StartLevelAfterCartoon();
		
		SoundManager.instance.PlayMusic("musicGame", true);
		
		GameManager.instance.SoundClick();
	}
}
