/*
 * Loads sceneToLoad in the background behind a progress bar. Once the animator leaves the animName
 * state, Update shows the bar and starts LoadMap. LoadMap fills progressValue while the scene is
 * held back, and the bar's done handler then lets the scene activate.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Loader : MonoBehaviour
{
    public Scenes sceneToLoad = Scenes.Game;
    public GameObject progressBarHolder;
    public ProgressBar progressBar;
    private AsyncOperation asyncOperation;
    private float progressValue;
    private float timer;
    public Animator animator;
    public string animName = "owl_full_4";

    private void Awake()
    {
        progressBar.Update();
        progressBar.Value = progressValue;
        progressBarHolder.gameObject.SetActive(false);
    }

    private void ShowLoader()
    {
        progressBarHolder.gameObject.SetActive(true);
        progressBar.Value = progressValue;
        progressBar.OnChange(OnProgressBarChange);
        progressBar.OnDone(OnProgressBarDone);
        StartCoroutine(LoadMap());
    }

    private void OnProgressBarChange(float val)
    {
    }

    private void OnProgressBarDone()
    {
        asyncOperation.allowSceneActivation = true;
    }

    public IEnumerator LoadMap()
    {
        yield return null;
        asyncOperation = SceneManager.LoadSceneAsync((int)sceneToLoad);
        // With activation held back, progress stops at 0.9 and isDone stays false until activation
        // is allowed.
        asyncOperation.allowSceneActivation = false;

        while (!asyncOperation.isDone)
        {
            // Progress is rescaled so that 0.9 reads as full: 0.45 becomes 0.5.
            progressValue = Mathf.Clamp01(asyncOperation.progress / .9f);
            if (asyncOperation.progress < .9f)
            {
                // Resetting timer each frame below 0.9 keeps the Lerp factor in Update near one
                // frame's delta. After 0.9 it grows, and the bar reaches progressValue within a
                // second.
                timer = 0;
            }
            if (asyncOperation.progress >= .9f)
            {
                progressValue = 1;
            }
            yield return null;
        }
    }

    public void Update()
    {
        if (animator != null)
        {
            // The active holder blocks a second ShowLoader call, and without an animator the
            // loader is never shown from here.
            if (!animator.GetCurrentAnimatorStateInfo(0).IsName(animName) && !progressBarHolder.gameObject.active)
            {
                ShowLoader();
            }
        }

        if (asyncOperation != null)
        {
            timer += Time.deltaTime;
            progressBar.Value = Mathf.Lerp(progressBar.Value, progressValue, timer);
        }
    }
}
