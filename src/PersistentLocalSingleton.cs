using UnityEngine;

/// <summary>
/// Persistent singleton that creates its own object the first time Instance is read.
/// </summary>
public class PersistentLocalSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    protected static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
                _instance = FindObjectOfType<T>();
            if (_instance == null)
                _instance = new GameObject(typeof(T).Name).AddComponent<T>();
            return _instance;
        }
    }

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

    protected virtual void Start()
    {
        if (_instance == this)
            CustomStart();
    }

    protected virtual void CustomAwake() { }

    protected virtual void CustomStart() { }
}
