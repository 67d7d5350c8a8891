/*
 * Keeps one DataManager alive across scene loads, fills data from a JSON file under
 * Application.persistentDataPath during Awake, and starts the background clip on Start; Save
 * writes data back to the same path.
 */
using System;
using UnityEngine;
using System.IO;

public class DataManager : MonoBehaviour
{
    public string filename = "data.dat";
    public Data data;
    public AudioData audioData;
    public AudioSource audio;
    public static DataManager instance;

    private void Awake()
    {
        if (instance == null)
        {
            DontDestroyOnLoad(this.gameObject);
            instance = GetComponent<DataManager>();
        }
        else if (instance != GetComponent<DataManager>())
        {
            Destroy(this.gameObject);
        }
        Load();
    }

    private void Start()
    {
        audio = GetComponent<AudioSource>();
        // Reads the clip through instance; for the surviving object that is its own audioData.
        audio.clip = instance.audioData.backGround;
        audio.Play();
    }

    public void Save()
    {
        string json = JsonUtility.ToJson(data);
        File.WriteAllText(Application.persistentDataPath + "/" + filename, json);

    }

    public void Load()
    {
        Debug.Log(Application.persistentDataPath + "/" + filename);
        if (File.Exists(Application.persistentDataPath + "/" + filename))
        {
            string json = File.ReadAllText(Application.persistentDataPath + "/" + filename);
            try
            {
                Data loaded = JsonUtility.FromJson<Data>(json);
                // A null result or an ArgumentException leaves data as it was, so the Inspector
                // defaults stay in place.
                if (loaded != null)
                {
                    data = loaded;
                }
            }
            catch (ArgumentException)
            {
                Debug.LogWarning("Save file could not be read");
            }
        }
    }
}
