/*
 * Keeps its object alive across scene loads; the build check always returns false.
 */
using UnityEngine;

public class FirstLoadObject : MonoBehaviour
{
    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }
}

public class ApplicationManager
{
    public static bool IsWindowTestBuild()
    {
        return false;
    }
}
