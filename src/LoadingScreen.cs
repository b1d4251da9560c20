/*
 * Fills a loading bar by a fixed amount every frame. Once the bar reaches 50, it starts loading
 * the target scene in the background with activation held back. It switches to that scene only
 * when loading has reached 0.9 progress and the bar reads exactly 100.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadingScreen : MonoBehaviour
{
    [SerializeField]private float loadingBarAmount;
    [SerializeField]private Slider loadingBar;
    [SerializeField]private string sceneToLoad = "CocoCoast";
    [SerializeField]private bool sceneLoaded;

    private AsyncOperation asyncOperation;
    private bool sceneIsLoading;

    private float timer;

    void Start()
    {
        loadingBar.value = 0;
    }
    void Update()
    {
        loadingBar.value += loadingBarAmount;

        if (loadingBar.value >= 50 && !sceneIsLoading)
        {
            StartCoroutine(LoadScene());
            // Set straight after starting the coroutine, so the scene load is requested only once.
            sceneIsLoading = true;
        }

        if (sceneLoaded && loadingBar.value == 100)
        {
            asyncOperation.allowSceneActivation = true;
        }
    }
    IEnumerator LoadScene()
    {
        asyncOperation = SceneManager.LoadSceneAsync(sceneToLoad);
        // With activation held back, progress stops at 0.9 and isDone stays false, which is why
        // 0.9 is the ready signal.
        asyncOperation.allowSceneActivation = false;

        while (!asyncOperation.isDone)
        {
            if (asyncOperation.progress >= .9f)
            {
                sceneLoaded = true;
            }

            yield return null;
        }
    }
}
