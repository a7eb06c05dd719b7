using UnityEngine;

/// <summary>
/// The background music on "Main Camera": AudioManager switches it on and off.
/// </summary>
public class BgAudio : MonoBehaviour, IAudioObserver
{
    public void AudioOpen()
    {
        GetComponent<AudioSource>().Play();
    }

    public void AudioClose()
    {
        GetComponent<AudioSource>().Pause();
    }
}
