/// <summary>
/// Listens to AudioManager's music switch.
/// </summary>
public interface IAudioObserver
{
    void AudioOpen();
    void AudioClose();
}
