using UnityEngine;

/// <summary>
/// Keeps the diamonds in PlayerPrefs; they are read back when the scene starts.
/// </summary>
public class SaveGame : MonoBehaviour
{
    public static SaveGame current;

    void Awake()
    {
        current = this;
    }

    void Start()
    {
        // Start runs after every Awake, so PlayGame has already reset the counters.
        PlayGame._Diamon.Add(PlayerPrefs.GetInt("Diamon"));
    }

    public void SaveDiamon()
    {
        PlayerPrefs.SetInt("Diamon", PlayGame._Diamon.Get());
    }
}
