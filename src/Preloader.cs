/*
 * Loads sceneToLoad additively while game time is frozen, checks the load every 0.1 real seconds
 * and restores the time scale once it completes; Desrtoy unloads the scene named Preloader.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Preloader : MonoBehaviour
{

    Animator ani;

    bool isLoaded = false;

    public string sceneToLoad;

    private void Awake()
    {
        ani = gameObject.GetComponent<Animator>();
    }


    void Load()
    {
        AsyncOperation asyncLoad = SceneManager.LoadSceneAsync(sceneToLoad, LoadSceneMode.Additive);

        StartCoroutine(CheckLoaded(asyncLoad));
        Time.timeScale = 0;
    }

    public void Desrtoy()
    {
        SceneManager.UnloadSceneAsync("Preloader");
    }

    IEnumerator CheckLoaded(AsyncOperation ao)
    {

        // A realtime wait is needed because timeScale is 0 during loading, which would stall a
        // scaled WaitForSeconds.
        yield return new WaitForSecondsRealtime(0.1f);

        if (ao.isDone)
        {
            if (!isLoaded)
            {
                FinishLoading();
            }
        }
        else
        {

            StartCoroutine(CheckLoaded(ao));
        }
    }

    void FinishLoading()
    {
        isLoaded = true;

        Time.timeScale = 1;
    }

}
