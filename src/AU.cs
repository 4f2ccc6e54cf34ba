using UnityEngine;

/// <summary>
/// The menu music. SwitchMusic applies a changed menuMusic setting, as Init does at start.
/// </summary>
public class AU : MonoBehaviour
{
    public AudioSource music;

    public void SwitchMusic()
    {
        // menuMusic is 0 or 1, so the volume is either muted or full.
        music.volume = CommonData.menuMusic;
    }
}
