using UnityEngine;

/// <summary>
/// 按钮和云朵浇水音效
/// </summary>
public class MusicPlayerControl : MonoBehaviour
{
    public AudioSource btnAudio;
    public AudioSource cloudWaterAudio;

    public void playBtnAudio()
    {
        btnAudio.Play();
    }

    public void playColudWaterAudio()
    {
        cloudWaterAudio.Play();
    }
}
