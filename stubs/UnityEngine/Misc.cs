// Stand-in for the Unity engine: Application, Screen, GUI, Debug, Resources, JsonUtility, attributes and state-only rendering types.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine;

public static class Application
{
    static string dataPath;
    /// <summary>
    /// Always false; Unity returns true when the code runs inside the editor.
    /// </summary>
    public static bool isEditor => false;
    public static bool isWebPlayer => false;
    public static bool isMobilePlatform { get; set; }
    public static string identifier { get; set; } = "com.example.busgame";
    public static string persistentDataPath
    {
        // Unity's path is read-only and chosen per platform; here it is a folder under the system
        // temp path, created on every read, and the setter can replace it.
        get { dataPath ??= Path.Combine(Path.GetTempPath(), "busgame-data"); Directory.CreateDirectory(dataPath); return dataPath; }
        set => dataPath = value;
    }
    /// <summary>
    /// Only logs the URL; Unity opens it.
    /// </summary>
    public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
    public static void ExternalEval(string script) => Debug.Log("ExternalEval: " + script);
    public static void Quit() => Host.Quit();
}

public static class Screen
{
    public static int width { get; set; } = 1280;
    public static int height { get; set; } = 720;
}

// GUI.Button is true during the frame after the host clicked its label.
public static class GUI
{
    internal static List<string> labels = new List<string>(), lastLabels = new List<string>();
    internal static readonly HashSet<string> clicks = new HashSet<string>();
    static HashSet<string> now = new HashSet<string>();
    public static bool Button(Rect position, string text) { labels.Add(text); return now.Remove(text); }
    internal static void BeginFrame() { now = new HashSet<string>(clicks); clicks.Clear(); labels = new List<string>(); }
    internal static void EndFrame() { lastLabels = labels; now.Clear(); }
    internal static void Reset() { labels = new List<string>(); lastLabels = new List<string>(); clicks.Clear(); now.Clear(); }
}

public static class Debug
{
    static void Add(string line)
    {
        Host.Log.Add(line);
        if (Host.Echo) Console.WriteLine(line);
    }
    public static void Log(object message) => Add(message?.ToString() ?? "Null");
    public static void LogError(object message) => Add("Error: " + (message?.ToString() ?? "Null"));
    public static void LogException(Exception exception)
    {
        Host.ExceptionCount++;
        var at = exception.StackTrace?.Split('\n').FirstOrDefault()?.Trim();
        Add("Exception: " + exception.GetType().Name + ": " + exception.Message + (at != null ? " (" + at + ")" : ""));
        if (Host.Echo) Console.Error.WriteLine(exception);
    }
}

// A registered asset, else a text file Resources/<path>[.json|.txt] next to the library, as a TextAsset.
public static class Resources
{
    public static Object Load(string path) => Load(path, typeof(Object));
    public static Object Load(string path, Type systemTypeInstance)
    {
        if (Host.assets.TryGetValue(path, out var a)) return a && systemTypeInstance.IsInstanceOfType(a) ? a : null;
        if (!systemTypeInstance.IsAssignableFrom(typeof(TextAsset))) return null;
        foreach (var ext in new[] { ".json", ".txt", "" })
        {
            var f = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
            if (File.Exists(f)) return new TextAsset(File.ReadAllText(f)) { name = Path.GetFileName(path) };
        }
        return null;
    }
}

// Like Unity's JsonUtility: public fields and [SerializeField] ones, no properties, no Object references.
public static class JsonUtility
{
    sealed class Fields : DefaultContractResolver
    {
        protected override List<MemberInfo> GetSerializableMembers(Type t)
        {
            var l = new List<MemberInfo>();
            for (var x = t; x != null && x != typeof(object); x = x.BaseType)
                foreach (var f in x.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsNotSerialized && !typeof(Object).IsAssignableFrom(f.FieldType)) l.Add(f);
            return l;
        }
        protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization ms)
        {
            var p = base.CreateProperty(member, ms);
            p.Readable = p.Writable = true;
            return p;
        }
    }
    static readonly JsonSerializerSettings settings = new JsonSerializerSettings { ContractResolver = new Fields(), ObjectCreationHandling = ObjectCreationHandling.Replace };
    public static T FromJson<T>(string json) => JsonConvert.DeserializeObject<T>(json, settings);
}

public class PropertyAttribute : Attribute { }
[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
/// <summary>
/// The header text is dropped; Unity keeps it in the attribute's header field.
/// </summary>
[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class HeaderAttribute : PropertyAttribute { public HeaderAttribute(string header) { } }
[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class SpaceAttribute : PropertyAttribute { public SpaceAttribute(float height) { } }
/// <summary>
/// Min and max are dropped; Unity keeps them in the attribute's public min and max fields.
/// </summary>
[AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : PropertyAttribute { public RangeAttribute(float min, float max) { } }
[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
public sealed class ContextMenu : Attribute
{
    public readonly string menuItem;
    public ContextMenu(string itemName) { menuItem = itemName; }
}
// AddComponent adds the required components first when they are missing.
[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public sealed class RequireComponent : Attribute
{
    public Type m_Type0, m_Type1, m_Type2;
    /// <summary>
    /// Only the one-type constructor exists, so m_Type1 and m_Type2 stay null; Unity also has
    /// constructors that take two or three types.
    /// </summary>
    public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
}

public class Texture : Object
{
}

public class Texture2D : Texture
{
    public Texture2D(string name) { this.name = name; }
}

public class Sprite : Object
{
    /// <summary>
    /// Takes just a name, with no texture, rectangle or pivot as Unity's Sprite.Create needs.
    /// </summary>
    public static Sprite Create(string name) => new Sprite { name = name };
}

public class Mesh : Object { }

public class Material : Object
{
    readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
    readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
    public Material(string name) { this.name = name; }
    public Material(Material source)
    {
        name = source.name;
        textures = new Dictionary<string, Texture>(source.textures);
        colors = new Dictionary<string, Color>(source.colors);
    }
    public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
    public void SetTexture(string name, Texture value) => textures[name] = value;
    public Texture GetTexture(string name) => textures.TryGetValue(name, out var t) ? t : null;
    public void SetColor(string name, Color value) => colors[name] = value;
    public Color GetColor(string name) => colors.TryGetValue(name, out var c) ? c : Color.white;
}

public class Renderer : Component
{
    Material shared, own;
    public Material sharedMaterial { get => shared; set => shared = value; }
    // The first read makes a copy that belongs to this renderer, as Unity does.
    public Material material
    {
        get
        {
            if (own == null || !ReferenceEquals(shared, own))
                shared = own = shared != null ? new Material(shared) { name = shared.name + " (Instance)" } : new Material("Default (Instance)");
            return own;
        }
        set => shared = value;
    }
}

public class MeshRenderer : Renderer { }
public class SkinnedMeshRenderer : Renderer { public Mesh sharedMesh { get; set; } }

public class ParticleSystem : Component
{
    public bool enableEmission { get; set; } = true;
    /// <summary>
    /// Does nothing; Unity starts the system playing.
    /// </summary>
    public void Play(bool withChildren = true) { }
}

public class Animator : Behaviour
{
    readonly Dictionary<string, object> values = new Dictionary<string, object>();
    /// <summary>
    /// Only stores the value; Unity feeds it to the animator's state machine.
    /// </summary>
    public void SetBool(string name, bool value) => values[name] = value;
}

public class AudioListener : Behaviour
{
}

public static class RenderSettings
{
    public static Material skybox;
    public static Color ambientSkyColor = new Color(0.212f, 0.227f, 0.259f), fogColor = Color.gray;
    public static bool fog;
    public static float fogDensity = 0.01f;
}

public static class DynamicGI
{
    public static void UpdateEnvironment() { }
}
