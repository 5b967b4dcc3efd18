/*
 * Captures screenshots while the game is paused. MakeScreenshot hides the game menu, sets the time
 * scale to 0 and starts a coroutine that saves a numbered file at three times screen resolution,
 * waits one real-time second, then shows the menu and restores the time scale. A second coroutine
 * steps through stages 4 and 5, loading each level in turn and saving one capture per level.
 */
using UnityEngine;
using System.Collections;

public class Screenshoter : MonoBehaviour {
    /// <summary>
    /// Per-instance counter that gives each file a unique name, starting at 0 for each new
    /// component.
    /// </summary>
    int count;
	public void MakeScreenshot () {
        if (MenuManager.instance.gameMenu.onScene)
        {

            MenuManager.instance.gameMenu.Hide();
        }
        Time.timeScale = 0;

        StartCoroutine(ScreenshotUnPause());
    }
    IEnumerator ScreenshotUnPause()
    {
        ScreenCapture.CaptureScreenshot("Screenshot_" + count + ".png", 3);
        count++;
        // WaitForSecondsRealtime is required because the time scale is 0, and a scaled wait would
        // never finish.
        yield return new WaitForSecondsRealtime(1);

        MenuManager.instance.gameMenu.Show();
        Time.timeScale = 1;

    }

    IEnumerator Screenshot() {

        for (int stage = 4; stage <= 5; stage++)
        {
            int countOfLevels = 0;
            switch (stage)
            {

                case 1:
                    countOfLevels = 15;
                    break;
                case 2:
                    countOfLevels = 30;
                    break;
                case 3:
                    countOfLevels = 30;
                    break;
                case 4:
                    countOfLevels = 30;
                    break;
                case 5:
                    countOfLevels = 30;
                    break;

            }
            // Runs one step past the level count; that last step exits the level instead of
            // capturing.
            for (int i = 1; i <= countOfLevels + 1; i++)
            {

                GameManager.instance.currentStage = stage;
                if (i == 1)
                {
                    MenuManager.instance.mainMenu.Hide();
                    GameManager.instance.LoadLevel(i);
                    yield return new WaitForSecondsRealtime(1);

                    ScreenCapture.CaptureScreenshot("Level_" + stage + "_" + i + ".png");
                }  else{

                    if (i == (countOfLevels + 1))
                    {
                        GameManager.instance.ExitLevel();
                    }
                    else {

                        GameManager.instance.NextLevel();
                        yield return new WaitForSecondsRealtime(1);

                        ScreenCapture.CaptureScreenshot("Level_" + stage + "_" + i + ".png");

                    }
                }
                
            }
        }
        

    }
    // Update is called once per frame
    void Update () {
	
	}
}
