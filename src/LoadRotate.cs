/*
 * Turns this object by fAngle degrees around its Z axis every fTime seconds, as a stepwise
 * spinner; with the defaults it moves -45 degrees every 0.3 seconds, a full turn in 2.4 seconds.
 */
using UnityEngine;

public class LoadRotate : MonoBehaviour {

    public float fTime=0.3f;
    public float fAngle=-45;

    void Start()
    {
        InvokeRepeating("RotateStart", 0, fTime);
    }

    void RotateStart()
    {
        transform.Rotate(Vector3.forward, fAngle);
    }

    void OnDestroy()
    {
        CancelInvoke("RotateStart");
    }
}
