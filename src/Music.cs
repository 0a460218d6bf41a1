/*
 * Controls background music on one AudioSource with DOTween fades. MainUISoundOn stops any running
 * fade and either resumes the current clip or starts a new looping one, then fades up to Volume
 * over half a second. MainUISoundOff fades to zero over one second and stops playback when that
 * fade ends.
 */
using UnityEngine;
using DG.Tweening;

public class Music : MonoBehaviour 
{
    public AudioSource audioSource;	
    [Range(0.0f, 1.0f)]
    public float Volume=1;
    [Range(-3.0f, 3.0f)]
    public float Pitch=1;
    public AudioClip[] MUSIC;
    public bool bRandomPlay;
    public bool bPlayAwake;
    public int nStartPlayIndex;
    public float fDelayTime;

    public void PlayMusic()
    {
        // With the audio flag off no clip is assigned, so a later MainUISoundOn goes through
        // PlayMusic again.
        if (PlayDatas.B_ISAudio)
        {
            if (bRandomPlay)
            {
                // With random play and no clips nothing starts; the fixed-index path needs
                // nStartPlayIndex within MUSIC.
                if (MUSIC.Length > 0)
                {
                    audioSource.clip = MUSIC[Random.Range(0, MUSIC.Length)];
                    // Playback starts silent so that AddVolume can fade it in.
                    audioSource.volume = 0;
                    audioSource.pitch = Pitch;
                    audioSource.loop = true;
                    audioSource.Play();
                }
            }
            else
            {
                audioSource.clip = MUSIC[nStartPlayIndex];
                audioSource.volume = 0;
                audioSource.pitch = Pitch;
                audioSource.loop = true;
                audioSource.Play();
            }
        }
    }
	public void StopMusic()
    {
        audioSource.Stop();
    }
    public void ReplayMusic()
    {
        audioSource.Play();
    }
    public void MinusVolume()
    {
        audioSource.DOFade(0, 1.0f).OnComplete(StopMusic);
    }
    public void AddVolume()
    {
        audioSource.DOFade(Volume, 0.5f);
    }
    public void MainUISoundOff()
    {
        audioSource.DOKill();
        MinusVolume();
    }
    public void MainUISoundOn()
    {
        audioSource.DOKill();
        if (audioSource.clip != null)
        {
            ReplayMusic();
        }
        else
        {
            PlayMusic();
        }
        AddVolume();
    }
}
