// Stand-in for NGUI: labels, sprites, toggles, progress bars, the alpha and scale tweeners with their finished
// callbacks, click listeners, the UI camera that delivers the start's clicks, and NGUITools.AddChild.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UISprite : UIWidget
{
    public string spriteName = "";
}

public class UIToggle : MonoBehaviour
{
    public bool value;
}

public class UIProgressBar : MonoBehaviour
{
    public float value;
}

/// <summary>
/// Plays over game time while enabled, after its delay; when it reaches the end it disables itself and calls
/// onFinished.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
    public float duration = 1;
    public float delay;
    public List<Action> onFinished = new List<Action>();
    float fTime;

    public void ResetToBeginning()
    {
        fTime = 0;
        Sample(0);
    }

    public void PlayForward() { enabled = true; }

    void Update()
    {
        fTime += Time.deltaTime;
        if (fTime < delay)
        {
            return;
        }
        float fFactor = duration > 0 ? Mathf.Clamp01((fTime - delay) / duration) : 1;
        Sample(fFactor);
        if (fFactor >= 1)
        {
            enabled = false;
            foreach (Action a in onFinished.ToArray())
            {
                a();
            }
        }
    }

    protected abstract void Sample(float fFactor);
}

/// <summary>
/// Fades the widget on its own object.
/// </summary>
public class TweenAlpha : UITweener
{
    public float from = 1;
    public float to = 1;

    protected override void Sample(float fFactor)
    {
        UIWidget w = GetComponent<UIWidget>();
        if (w != null)
        {
            w.color.a = from + (to - from) * fFactor;
        }
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void Sample(float fFactor) { transform.localScale = from + (to - from) * fFactor; }
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);

    public VoidDelegate onClick;

    void OnClick()
    {
        if (onClick != null)
        {
            onClick(gameObject);
        }
    }

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        return listener != null ? listener : go.AddComponent<UIEventListener>();
    }
}

/// <summary>
/// The UI's camera. A click reaches its object as the OnClick message; while it is being delivered the pointer is
/// over the UI.
/// </summary>
public class UICamera : MonoBehaviour
{
    public static Camera mainCamera;
    static GameObject objClicked;

    void Awake()
    {
        mainCamera = GetComponent<Camera>();
    }

    public static bool Raycast(Vector3 inPos) { return objClicked != null; }

    public static void Click(GameObject go)
    {
        objClicked = go;
        go.SendMessage("OnClick");
        objClicked = null;
    }
}

public static class NGUITools
{
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = UnityEngine.Object.Instantiate(prefab);
        go.transform.parent = parent.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;
        return go;
    }
}
