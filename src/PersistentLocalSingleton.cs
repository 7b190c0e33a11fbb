using UnityEngine;

/// <summary>
/// Persistent singleton that creates its own object the first time Instance is read.
/// </summary>
public class PersistentLocalSingleton<T> : CustomUnitySingletonPersistent<T> where T : MonoBehaviour
{
    public static new T Instance
    {
        get
        {
            if (CustomUnitySingleton<T>.Instance == null)
                _instance = new GameObject(typeof(T).Name).AddComponent<T>();
            return _instance;
        }
    }

    protected override void Start()
    {
        if (_instance == this)
            CustomStart();
    }

    protected virtual void CustomStart() { }
}
