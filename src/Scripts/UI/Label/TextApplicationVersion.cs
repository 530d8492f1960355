/*
 * Loads the global config data on Start, then sets the attached Text to a single space.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextApplicationVersion : MonoBehaviour 
{
    private void Start()
    {
        GlobalSetting.LoadConfigData();

     GetComponent<Text>().text = " ";
    }

}
