/*
 * Keeps the player's save data as JSON in savedata.json under Application.persistentDataPath. The
 * one persistent instance loads it when it wakes and saves it whenever the app pauses or quits. A
 * missing file, or one that deserializes to null, gives fresh PersistentObjectData with
 * isFirstSession still true. Data read from a file gets isFirstSession set to false.
 */
using System.IO;
using UnityEngine;
using Newtonsoft.Json;

/// <summary>
/// Loads the saved PersistentObjectData in Awake and writes it back on pause and on quit.
/// </summary>
public class BaseDataManager : CustomUnitySingletonPersistent<BaseDataManager>
{
    public const string saveFileName = "savedata.json";

    public PersistentObjectBaseData persistentObject;

    public static string savePath { get { return Path.Combine(Application.persistentDataPath, saveFileName); } }

    protected override void CustomAwake()
    {
        Load();
    }

    void Load()
    {
        persistentObject = null;
        if (File.Exists(savePath))
            persistentObject = JsonConvert.DeserializeObject<PersistentObjectData>(File.ReadAllText(savePath));
        if (persistentObject == null)
            persistentObject = new PersistentObjectData();
        else
            persistentObject.isFirstSession = false;
    }

    public void Save()
    {
        // This call does nothing if the folder already exists; it makes sure the write below has a
        // folder to go into.
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(savePath, JsonConvert.SerializeObject(persistentObject));
    }

    protected virtual void OnApplicationPause(bool paused)
    {
        // Only the pause itself saves, since resuming passes false and writes nothing.
        if (paused)
            Save();
    }

    protected virtual void OnApplicationQuit()
    {
        Save();
    }
}
