/*
 * Tints the sky sprite to a given hue, keeping the saturation and value read once in Awake;
 * SetStartColor sets it at once and ChangeColor tweens it over 0.3 seconds.
 */
using UnityEngine;
using DG.Tweening;

public class SkyColor : MonoBehaviour {

    public static SkyColor _instance;

    public SpriteRenderer sprMain;

    private float fSprMainH, fSprMainS, fSprMainV;
    private Color colChange;

    private void Awake()
    {
        _instance = this;
        // Because saturation and value are cached only here, repeated hue changes never alter
        // them.
        Color.RGBToHSV(sprMain.color, out fSprMainH, out fSprMainS, out fSprMainV);
    }
    public void SetStartColor(float fH)
    {
        
        if (sprMain != null)
        {
            sprMain.color = Color.HSVToRGB(fH, fSprMainS, fSprMainV);
        }
        
    }
    public void ChangeColor(float fH)
    {
        colChange = Color.HSVToRGB(fH, fSprMainS, fSprMainV);
        sprMain.DOColor(colChange, 0.3f);
    }
}
