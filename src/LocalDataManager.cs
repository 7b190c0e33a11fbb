/*
 * Reads the shipped settings from a TextAsset named localData in Resources when the persistent
 * instance wakes, and lets callers wait for them. getLocalData runs a callback at once if loading
 * is done; otherwise it queues the callback until CustomAwake finishes.
 */
using System;
using UnityEngine;

/// <summary>
/// Loads the shipped settings (prices, store packs) from Resources/localData.json.
/// </summary>
public class LocalDataManager : CustomUnitySingletonPersistent<LocalDataManager>
{
    public const string dataFileName = "localData";

    public LocalData localData;
    public bool isDataLoaded;

    Action onLoaded;

    public string bundleId { get { return Application.identifier; } }

    protected override void CustomAwake()
    {
        // Resources.Load returns null when no asset has that name, so this relies on the asset
        // being present.
        TextAsset file = Resources.Load(dataFileName) as TextAsset;
        localData = JsonUtility.FromJson<LocalData>(file.text);
        isDataLoaded = true;
        if (onLoaded != null)
        {
            // The queue is copied and cleared before it runs, so each queued callback runs exactly
            // once.
            Action callbacks = onLoaded;
            onLoaded = null;
            callbacks();
        }
    }

    public void getLocalData(Action callback)
    {
        if (isDataLoaded)
            callback();
        else
            onLoaded += callback;
    }
}
