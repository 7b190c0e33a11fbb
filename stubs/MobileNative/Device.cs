// Stand-in for the mobile native plug-ins' device side: SA_Singleton, immersive mode, notifications, iOS settings.
using UnityEngine;

// Instance creates a hidden persistent object with the component when none exists.
public abstract class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                var go = new GameObject("[" + typeof(T).Name + "]") { hideFlags = HideFlags.HideInHierarchy };
                Object.DontDestroyOnLoad(go);
                _instance = go.AddComponent<T>();
            }
            return _instance;
        }
    }
}

public class ImmersiveMode : SA_Singleton<ImmersiveMode>
{
    public static bool IsEnabled { get; private set; }

    static ImmersiveMode() { Host.Resetting += () => IsEnabled = false; }

    /// <summary>
    /// Only sets IsEnabled here; the plug-in switches Android to immersive full-screen mode.
    /// </summary>
    public void EnableImmersiveMode() { IsEnabled = true; Debug.Log("Immersive mode enabled"); }
}

public class UM_NotificationController : SA_Singleton<UM_NotificationController>
{
    public static int CancelCount { get; private set; }

    static UM_NotificationController() { Host.Resetting += () => CancelCount = 0; }

    /// <summary>
    /// Only counts here; the plug-in cancels pending local notifications.
    /// </summary>
    public void CancelAllLocalNotifications() { CancelCount++; Debug.Log("Local notifications cancelled"); }
}

public class IOSNativeSettings
{
    public static readonly IOSNativeSettings Instance = new IOSNativeSettings();
    public string AppleId = "";
}
