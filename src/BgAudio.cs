using UnityEngine;

public class BgAudio : MonoBehaviour, IAudioObserver
{
    public void AudioOpen() { }

    public void AudioClose() { }
}
