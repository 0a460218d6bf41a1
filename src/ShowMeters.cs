/*
 * Draws a vertical marker line at the given x, from y -100 to 500, labelled with the given text.
 */
using UnityEngine;

public class ShowMeters : MonoBehaviour {

    public LineRenderer line;
    public TextMesh text;

    private Vector3[] vecPath = new Vector3[2];

    public void SetTextAndLinePos(string strText ,float fX)
    {
        vecPath[0].Set(fX, -100, 0);
        vecPath[1].Set(fX, 500, 0);
        line.SetPositions(vecPath);

        text.text = strText;
    }
}
