/*
 * Switches background audio on or off through a list of IAudioObserver objects, records the choice
 * in the save data and saves it. Awake puts the BgAudio on the object named Main Camera into the
 * list as its first entry. Outside the scene named Awake, it re-applies the saved setting through
 * AudioPlay, which also writes the save.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class AudioManager : MonoBehaviour
{
    private static AudioManager _instance;
    private ArrayList observers = new ArrayList();
    private void Awake()
    {
        IAudioObserver observer = GameObject.Find("Main Camera").GetComponent<BgAudio>();
        observers.Add(observer);
        if (SceneManager.GetActiveScene().name != "Awake")
        {
            if (PlayerManager.Instance != null)
            {
                if (PlayerManager.Instance.saveLoad.isAudioOpen)
                {
                    AudioPlay(true);
                }
                else
                {
                    AudioPlay(false);
                }
            }
            else
            {
                Debug.Log("not set to an instance of an PlayerManager");
            }
        }
    }
    public static AudioManager Instance
    {
        get
        {
            // Each access searches the scene. If no manager exists, one is created and kept across
            // scene loads, and AddComponent runs its Awake at once, so the camera observer is
            // registered before the getter returns.
            AudioManager found = FindObjectOfType<AudioManager>();
            if (found != null)
            {
                _instance = found;
            }
            else
            {
                GameObject audioManagerObj = new GameObject("AudioManager");
                _instance = audioManagerObj.AddComponent<AudioManager>();
                DontDestroyOnLoad(audioManagerObj);
            }
            return _instance;
        }
    }
    public void AudioPlay(bool isPlay)
    {
        // A manager kept across a scene load still holds the old scene's camera: take this one's.
        if (observers[0] as Object == null)
        {
            observers[0] = GameObject.Find("Main Camera").GetComponent<BgAudio>();
        }
        if (isPlay)
        {
            foreach (IAudioObserver observer in observers)
            {
                observer.AudioOpen();
            }
            PlayerManager.Instance.saveLoad.isAudioOpen = true;
        }
        else
        {
            foreach (IAudioObserver observer in observers)
            {
                observer.AudioClose();
            }
            PlayerManager.Instance.saveLoad.isAudioOpen = false;
        }
        // Every toggle ends in a save, including the one made from Awake.
        PlayerManager.Instance.SaveByJson();
    }
}
