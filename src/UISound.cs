/*
 * Holds volume and pitch settings for UI sound, with no methods.
 */
using UnityEngine;


public class UISound : MonoBehaviour {
    [Range(0.0f, 1.0f)]
    public float Volume=1;
    [Range(-3.0f, 3.0f)]
    public float Pitch=1;

    AudioSource audioSource;
    Transform tranT;
}
