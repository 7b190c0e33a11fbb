/*
 * The serializable save fields; both volumes start at 1 and isFirstSession starts at true.
 */
using UnityEngine;

[System.Serializable]
public class PersistentObjectBaseData
{
    public int diamonds;
    public float musicVolume = 1;
    public float soundVolume = 1;
    public bool hasRatedApp;
    public bool isFirstSession = true;
    public bool analyticsUserType;
}
