using UnityEngine;

/// <summary>
/// One instance kept across scenes; a later copy destroys its own object.
/// </summary>
public class CustomUnitySingletonPersistent<T> : MonoBehaviour where T : MonoBehaviour
{
    protected static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
                _instance = FindObjectOfType<T>();
            return _instance;
        }
    }

    public static bool hasInstance { get { return _instance != null; } }

    protected virtual void Awake()
    {
        if (_instance != null && _instance != this)
        {
            Destroy(gameObject);
            return;
        }
        _instance = this as T;
        DontDestroyOnLoad(gameObject);
        CustomAwake();
    }

    protected virtual void CustomAwake() { }

    protected virtual void Start() { }
}
