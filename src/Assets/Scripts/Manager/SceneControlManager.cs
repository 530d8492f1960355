/*
 * Tracks the current scene and switches scenes, ignoring a new load request while an async load is
 * running. The async path loads the next scene inactive, runs the fade-out for the fading loading
 * types, closes all popups and waits a minimum delay. It then activates the scene and calls the
 * new scene's show hook, fades in, and calls the load-complete hook. currentScene is reassigned by
 * the new scene's own Awake, so these hooks reach the new scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneControlManager : MonoSingleton<SceneControlManager>
{
    public SceneClass currentScene;
    public SceneType currentSceneType;
    public SceneType oldSceneType;

    [SerializeField]
    SceneLoading sceneLoading;

    IEnumerator loadSceneCoroutine;

    // Start is called before the first frame update
    public void Start()
    {
        currentScene.OnSceneShow();
    }

    public void LoadScene(SceneType sceneType)
    {
        if (loadSceneCoroutine != null)
            return;
       
        oldSceneType = currentSceneType;
        currentSceneType = sceneType;
            currentScene.OnSceneHide();
        
        // The enum name must match a scene name in the build settings.
        SceneManager.LoadScene(sceneType.ToString());


  
    }

    public void LoadSceneAsync(SceneType sceneType, LoadingType loadType, float waitTime = 1)
    {
        if (loadSceneCoroutine != null)
            return;

        oldSceneType = currentSceneType;
        currentSceneType = sceneType;

        currentScene.OnSceneHide();

        loadSceneCoroutine = LoadSceneCoroutine(sceneType, loadType, waitTime);

        StartCoroutine(loadSceneCoroutine);
    }

    IEnumerator LoadSceneCoroutine(SceneType sceneType, LoadingType loadType, float waitTime = 1)
    {
        if (ApplicationManager.IsWindowTestBuild() && sceneType == SceneType.Lobby)
            sceneType = SceneType.TestSong;

        AsyncOperation op = SceneManager.LoadSceneAsync(sceneType.ToString());
        // While activation is held back, isDone stays false until activation is allowed below, so
        // the fade and the delay run while the scene loads.
        op.allowSceneActivation = false;

        switch (loadType)
        {
            case LoadingType.Black:
            case LoadingType.ScreenShot:
            case LoadingType.JewelShortage:
            case LoadingType.SongShortage:
            case LoadingType.Fade_Default:
            case LoadingType.Fade_Title:
            case LoadingType.Fade_Try_Other:
            case LoadingType.Tutorial_Game_Play:
                yield return StartCoroutine(sceneLoading.FadeOut(loadType));
                break;
        }

        PopupManager.Instance.CloseAllPopup();
        
        yield return new WaitForSeconds(waitTime); // 씬 전환 최소 지연 시간

        op.allowSceneActivation = true;

        while (!op.isDone)
            yield return null;

        System.GC.Collect();
        yield return null;

        if (currentScene != null)
            currentScene.OnSceneShow();
     
        switch (loadType)
        {
            case LoadingType.Black:
            case LoadingType.ScreenShot:
            case LoadingType.JewelShortage:
            case LoadingType.SongShortage:
            case LoadingType.Fade_Default:
            case LoadingType.Fade_Title:
            case LoadingType.Fade_Try_Other:
            case LoadingType.Tutorial_Game_Play:
                yield return StartCoroutine(sceneLoading.FadeIn(loadType));
                break;
        }

        if (currentScene != null)
            currentScene.OnSceneLoadComplete();

        // Cleared only at the end, so LoadScene and LoadSceneAsync return early until the whole
        // sequence, fade-in included, has finished.
        loadSceneCoroutine = null;
    }
}
