/*
 * Gives each subclass a static Instance. Awake registers the component; if none is registered, the
 * getter searches the scene, and failing that creates a hidden GameObject carrying a new
 * component. Subclasses that override Awake must call base.Awake to register.
 */
using UnityEngine;

public class MonoSingleton<T> : MonoBehaviour where T : Component
{
    virtual public void Awake()
    {
        _instance = this as T;
    }

    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                // 인스턴스 할당 시점에 잘못 생성된 경우 새로 찾아서 할당
                _instance = FindObjectOfType(typeof(T)) as T;

                if (_instance == null)
                {
                    GameObject singletonCondainer = new GameObject();
                    singletonCondainer.hideFlags = HideFlags.HideAndDontSave;
                    _instance = singletonCondainer.AddComponent<T>();
                }
            }

            return _instance;
        }
    }
}
