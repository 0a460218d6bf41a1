/*
 * Persistent sharing helper over EasyMobile's native share. It shares the store page link, or it
 * captures the screen at the end of a frame and shares that image together with a message.
 */
using System.Collections;
using UnityEngine;
using EasyMobile;

public class Share : MonoBehaviour 
{
    public static Share _instance;

    void Awake()
    {
        // Only the first instance is kept and survives scene loads; a later copy is destroyed.
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }
    public void ShareURL()
    {
        MobileNativeShare.ShareURL("https://play.google.com/store/apps/details?id=com.example.game", string.Empty);
    }

    public void ShareScreehshot()
    {
        StartCoroutine(CaptureScreenshot());
    }
    private IEnumerator CaptureScreenshot()
    {
        // Waiting for the end of the frame lets rendering finish, so the capture holds the
        // complete frame.
        yield return new WaitForEndOfFrame();

        var texture = MobileNativeShare.CaptureScreenshot();
        MobileNativeShare.ShareTexture2D(texture, "screenshot", "Can you be better than me? Download Link:https://play.google.com/store/apps/details?id=com.example.game", string.Empty);
        // The captured texture is freed once it has been handed to the share call.
        Destroy(texture);
    }
}
