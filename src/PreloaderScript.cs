/*
 * Boot screen. After 0.1 s it loads the "Game" scene additively and checks every half second
 * whether loading has finished. Once it has, it cycles status messages one second apart and then
 * clears the text. All waits use real time, so Time.timeScale does not affect them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Preloader.
/// </summary>
public class PreloaderScript : MonoBehaviour
{
    public Image bg;
    public GameObject dots;
    public GameObject loading;
    private float time = 1;

    private void Start ()
    {
        StartCoroutine (LoadGame ());
    }

    private IEnumerator LoadGame ()
    {
        yield return new WaitForSecondsRealtime (0.1f);
        this.loading.SetActive (true);
        this.loading.GetComponent<Text> ().text = "Please Wait. Loading..";
        AsyncOperation ao = SceneManager.LoadSceneAsync ("Game", LoadSceneMode.Additive);
        // Polling runs in a separate coroutine, so LoadGame ends here.
        StartCoroutine (CheckIfLoaded (ao));
    }

    private IEnumerator CheckIfLoaded (AsyncOperation ao)
    {
        yield return new WaitForSecondsRealtime(0.5f);

        // If loading is not finished, another CheckIfLoaded is started instead of looping, so each
        // check waits 0.5 s in a fresh coroutine.
        if (ao.isDone)
        {
            this.dots.SetActive (true);
            this.loading.GetComponent<Text> ().text = string.Empty;
            this.loading.SetActive (true);
            
            // With time = 1, the nine messages plus the final clear take ten seconds after loading
            // ends.
            yield return new WaitForSecondsRealtime (this.time);
            this.loading.GetComponent<Text> ().text = "Caching graphics..";

            yield return new WaitForSecondsRealtime (this.time);
            this.loading.GetComponent<Text> ().text = "Generating landscapes..";

            yield return new WaitForSecondsRealtime (this.time);
            this.loading.GetComponent<Text> ().text = "Searching monsters..";

            yield return new WaitForSecondsRealtime (this.time);
            this.loading.GetComponent<Text> ().text = "Creating levels..";

            yield return new WaitForSecondsRealtime (this.time);
            this.loading.GetComponent<Text> ().text = "Creating the game mood..";
            
            yield return new WaitForSecondsRealtime (this.time);
            this.loading.GetComponent<Text> ().text = "Drinking a coffee..";

            yield return new WaitForSecondsRealtime (this.time);
            this.loading.GetComponent<Text> ().text = "Almost loaded..";

            yield return new WaitForSecondsRealtime (this.time);
            this.loading.GetComponent<Text> ().text = "A few moments, please..";

            yield return new WaitForSecondsRealtime (this.time);
            this.loading.GetComponent<Text> ().text = "Almost done..";

            yield return new WaitForSecondsRealtime (this.time);
            this.loading.GetComponent<Text> ().text = string.Empty;
        }
        else
            StartCoroutine (CheckIfLoaded (ao));
    }
}
