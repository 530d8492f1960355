/*
 * Base for scene scripts. On Awake it makes sure the shared first-load prefab exists and registers
 * itself as the current scene, and the scene controller calls its hooks during loads.
 */
using UnityEngine;

public class SceneClass : MonoBehaviour
{
    public SceneType sceneType;
    static bool isLoadedFirstObject = false;
    virtual public void Awake()
    {
        LoadFirstObject();
        SceneControlManager.Instance.currentScene = this;

        SceneControlManager.Instance.currentSceneType = sceneType;
    }

    virtual public void Start()
    {

    }

    virtual public void OnSceneHide() 
    {
        
    }

    virtual public void OnSceneShow()
    {
        SetCurrencyLayer();
    }

    virtual public void OnSceneLoadComplete()
    {
     
    }

    protected void LoadFirstObject()
    {
        // The flag is set only once an existing FirstLoadObject is found. The call that
        // instantiates the prefab leaves it false, so the next call checks again.
        if (isLoadedFirstObject)
            return;

        if ((FindObjectOfType(typeof(FirstLoadObject)) as FirstLoadObject) != null)
        {
            isLoadedFirstObject = true;
            return;
        }

        Instantiate(Resources.Load<GameObject>("Prefabs/FirstLoadObjects"));
    }

    virtual public void SetCurrencyLayer() 
    {
        // Default layers: both currency cameras below, with jewel shop input allowed.
        UIManager.Instance.SetJewelCurrencyLayer(false,true);
        UIManager.Instance.SetGetJewelByAdLayer(false);
    }


}
