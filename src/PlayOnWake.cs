/*
 * Holds Inspector settings for a sound source: maximum distance, volume, pitch, clip list, delay
 * and clip index, with no methods.
 */
using UnityEngine;

public class PlayOnWake : MonoBehaviour 
{
    AudioSource audioSource;   
	public float fMaxDistance=70;			
	[Range(0.0f, 1.0f)]
	public float Volume=1;
	[Range(-3.0f, 3.0f)]
	public float Pitch=1;
	public AudioClip[] AUDIO;	
	
	public float fDelayTime;
	public int nPlayIndex;
	Transform tranT;
}
