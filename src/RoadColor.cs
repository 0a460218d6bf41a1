/*
 * Retints a level piece by hue while keeping each sprite's own saturation and brightness. The main
 * sprite, the sprsOther group and five decoration groups are handled separately, and each group
 * sprs1 to sprs5 is touched only while its matching objObjs entry is active. SetStartColor assigns
 * at once and includes the decoration groups; ChangeColor tweens over 0.3 seconds but leaves them
 * alone, and SetTreeColor tweens only them to a separate hue. MapManager calls SetStartColor on
 * the first batch, ChangeColor on later spawns and hue changes, and SetTreeColor on each new base
 * piece.
 */
using UnityEngine;
using DG.Tweening;

public class RoadColor : MonoBehaviour {

    public GameObject[] objObjs;
    public SpriteRenderer sprMain;
    public SpriteRenderer[] sprsOther;
    public SpriteRenderer[] sprs1, sprs2, sprs3, sprs4, sprs5;

    private float fSprMainH, fSprsH;
    /// <summary>
    /// The -1 starting values are overwritten by an RGBToHSV call before any use.
    /// </summary>
    private float fSprMainS = -1, fSprMainV = -1, fSprsS = -1, fSprsV = -1;
    /// <summary>
    /// Shared scratch color, recomputed before each use.
    /// </summary>
    private Color colChange;

    public void SetStartColor(float fH)
    {
        
        if (sprMain != null)
        {
            // Example: a main sprite with saturation 0.8 and value 0.6, given fH 0.5, becomes cyan
            // with the same 0.8 and 0.6.
            Color.RGBToHSV(sprMain.color, out fSprMainH, out fSprMainS, out fSprMainV);
            sprMain.color = Color.HSVToRGB(fH, fSprMainS, fSprMainV);
        }
        if (sprsOther.Length > 0)
        {
            // The group takes saturation and value from its first sprite, so every sprite in it
            // ends up with one color.
            Color.RGBToHSV(sprsOther[0].color, out fSprsH, out fSprsS, out fSprsV);
            for (int i = 0; i < sprsOther.Length; i++)
            {
                sprsOther[i].color = Color.HSVToRGB(fH, fSprsS, fSprsV);
            }
        }
        // A non-empty array is read at indices 0 to 4, so it must then hold at least five entries;
        // an inactive entry leaves its group unchanged. Here the groups take the ground hue fH,
        // unlike SetTreeColor.
        if (objObjs.Length > 0)
        {
            if (objObjs[0].activeSelf)
            {
                if (sprs1.Length > 0)
                {
                    Color.RGBToHSV(sprs1[0].color, out fSprsH, out fSprsS, out fSprsV);
                    for (int i = 0; i < sprs1.Length; i++)
                    {
                        sprs1[i].color = Color.HSVToRGB(fH, fSprsS, fSprsV);
                    }
                }
            }
            if (objObjs[1].activeSelf)
            {
                if (sprs2.Length > 0)
                {
                    Color.RGBToHSV(sprs2[0].color, out fSprsH, out fSprsS, out fSprsV);
                    for (int i = 0; i < sprs2.Length; i++)
                    {
                        sprs2[i].color = Color.HSVToRGB(fH, fSprsS, fSprsV);
                    }
                }
            }
            if (objObjs[2].activeSelf)
            {
                if (sprs3.Length > 0)
                {
                    Color.RGBToHSV(sprs3[0].color, out fSprsH, out fSprsS, out fSprsV);
                    for (int i = 0; i < sprs3.Length; i++)
                    {
                        sprs3[i].color = Color.HSVToRGB(fH, fSprsS, fSprsV);
                    }
                }
            }
            if (objObjs[3].activeSelf)
            {
                if (sprs4.Length > 0)
                {
                    Color.RGBToHSV(sprs4[0].color, out fSprsH, out fSprsS, out fSprsV);
                    for (int i = 0; i < sprs4.Length; i++)
                    {
                        sprs4[i].color = Color.HSVToRGB(fH, fSprsS, fSprsV);
                    }
                }
            }
            if (objObjs[4].activeSelf)
            {
                if (sprs5.Length > 0)
                {
                    Color.RGBToHSV(sprs5[0].color, out fSprsH, out fSprsS, out fSprsV);
                    for (int i = 0; i < sprs5.Length; i++)
                    {
                        sprs5[i].color = Color.HSVToRGB(fH, fSprsS, fSprsV);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Tweened form of SetStartColor for the main sprite and sprsOther only; targets come from the
    /// colors at the time of the call.
    /// </summary>
    public void ChangeColor(float fH)
    {
        if (sprMain != null)
        {
            Color.RGBToHSV(sprMain.color, out fSprMainH, out fSprMainS, out fSprMainV);
            colChange = Color.HSVToRGB(fH, fSprMainS, fSprMainV);
            sprMain.DOColor(colChange, 0.3f);
        }
        if (sprsOther.Length > 0)
        {
            Color.RGBToHSV(sprsOther[0].color, out fSprsH, out fSprsS, out fSprsV);
            // One target color is computed from the first sprite and shared by the whole group.
            colChange = Color.HSVToRGB(fH, fSprsS, fSprsV);
            for (int i = 0; i < sprsOther.Length; i++)
            {
                sprsOther[i].DOColor(colChange, 0.3f);
            }
        }
    }
    /// <summary>
    /// Gives each visible, non-empty decoration group its own hue, tweened over 0.3 seconds;
    /// objObjs again needs five entries once it is non-empty.
    /// </summary>
    public void SetTreeColor(float fTreeH)
    {
        if (objObjs.Length > 0)
        {
            if (objObjs[0].activeSelf && sprs1.Length > 0)
            {
                Color.RGBToHSV(sprs1[0].color, out fSprsH, out fSprsS, out fSprsV);
                colChange = Color.HSVToRGB(fTreeH, fSprsS, fSprsV);
                for (int i = 0; i < sprs1.Length; i++)
                {
                    sprs1[i].DOColor(colChange, 0.3f);
                }
            }
            if (objObjs[1].activeSelf && sprs2.Length > 0)
            {
                Color.RGBToHSV(sprs2[0].color, out fSprsH, out fSprsS, out fSprsV);
                colChange = Color.HSVToRGB(fTreeH, fSprsS, fSprsV);
                for (int i = 0; i < sprs2.Length; i++)
                {
                    sprs2[i].DOColor(colChange, 0.3f);
                }
            }
            if (objObjs[2].activeSelf && sprs3.Length > 0)
            {
                Color.RGBToHSV(sprs3[0].color, out fSprsH, out fSprsS, out fSprsV);
                colChange = Color.HSVToRGB(fTreeH, fSprsS, fSprsV);
                for (int i = 0; i < sprs3.Length; i++)
                {
                    sprs3[i].DOColor(colChange, 0.3f);
                }
            }
            if (objObjs[3].activeSelf && sprs4.Length > 0)
            {
                Color.RGBToHSV(sprs4[0].color, out fSprsH, out fSprsS, out fSprsV);
                colChange = Color.HSVToRGB(fTreeH, fSprsS, fSprsV);
                for (int i = 0; i < sprs4.Length; i++)
                {
                    sprs4[i].DOColor(colChange, 0.3f);
                }
            }
            if (objObjs[4].activeSelf && sprs5.Length > 0)
            {
                Color.RGBToHSV(sprs5[0].color, out fSprsH, out fSprsS, out fSprsV);
                colChange = Color.HSVToRGB(fTreeH, fSprsS, fSprsV);
                for (int i = 0; i < sprs5.Length; i++)
                {
                    sprs5[i].DOColor(colChange, 0.3f);
                }
            }
        }
    }
}
