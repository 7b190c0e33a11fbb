using UnityEngine;

/// <summary>
/// One instance per scene, reachable through Instance.
/// </summary>
public class CustomUnitySingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    protected static T _instance;

    public static T Instance
    {
        get
        {
            // A subclass with its own Awake never registers itself, so look it up.
            if (_instance == null)
                _instance = FindObjectOfType<T>();
            return _instance;
        }
    }

    public static bool hasInstance { get { return _instance != null; } }

    protected virtual void Awake()
    {
        _instance = this as T;
        CustomAwake();
    }

    protected virtual void CustomAwake() { }

    protected virtual void Start() { }
}
