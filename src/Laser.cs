/*
 * Keeps a two-point line drawn from this object to transEndPos, refreshing both ends each
 * LateUpdate so the line follows any movement made earlier in the frame.
 */
using UnityEngine;

public class Laser : MonoBehaviour {

    public LineRenderer line;
    public Transform transEndPos;

    private Vector3[] vecPath;

    private void Awake()
    {
        vecPath = new Vector3[2];
        vecPath[0] = this.transform.position;
        vecPath[1] = transEndPos.position;
    }
    private void LateUpdate()
    {
        vecPath[0] = this.transform.position;
        vecPath[1] = transEndPos.position;
        line.SetPositions(vecPath);
    }
}
