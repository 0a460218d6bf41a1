/*
 * Drives the game from the console. Main loads the first scene through Start, then reads one
 * command per line and answers with a touch, a click, some frames or a text dump of the screen.
 * Each command that advances the game calls Engine.RunFrame: once per tap, once after the first
 * load, and a rounded number of frames per wait. Click and look run no frame.
 */
using System;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: registers the scenes, loads Start as the engine loads its first scene, then plays the typed commands.
/// </summary>
public static class Host
{
    public static void Start()
    {
        // Register runs before LoadScene, so the name Start already has a builder when it is
        // loaded.
        Scenes.Register();
        SceneManager.LoadScene("Start");
        Engine.RunFrame();
    }

    public static void Wait(float fSeconds)
    {
        // Seconds become a frame count by rounding fSeconds / FRAME_TIME. Math.Round's default
        // sends exact halves to the even neighbour, so zero, a negative value, or anything up to
        // half a frame runs no frame.
        for (int i = (int)Math.Round(fSeconds / Engine.FRAME_TIME); i > 0; i--)
        {
            Engine.RunFrame();
        }
    }

    /// <summary>
    /// A touch on the play field, in the middle of the screen, in the next frame.
    /// </summary>
    public static void Tap()
    {
        Input.Press(new Vector3(Screen.width / 2, Screen.height / 2, 0));
        Engine.RunFrame();
    }

    /// <summary>
    /// Clicks the active object whose path ends with strPath; it lands only where its collider, if it has one, is on.
    /// </summary>
    public static string Click(string strPath)
    {
        bool bFound = false;
        // Passing true also returns inactive objects, so a name that exists but is hidden gives
        // the did-not-land message rather than no object.
        foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>(true))
        {
            // Both sides get a leading slash so only whole name segments match: btnShop matches
            // UIRoot/MainUI/btnShop, but Shop does not.
            if (!("/" + PathOf(t)).EndsWith("/" + strPath))
            {
                continue;
            }
            bFound = true;
            Collider col = t.GetComponent<Collider>();
            // When several objects match, hidden ones or ones with a disabled collider are passed
            // over and the first that can land is clicked. An active object with no Collider at
            // all always lands.
            if (t.gameObject.activeInHierarchy && (col == null || col.enabled))
            {
                UICamera.Click(t.gameObject);
                return "clicked " + strPath;
            }
        }
        return bFound ? strPath + ": did not land (hidden, or its collider is off)" : "no object " + strPath;
    }

    static string PathOf(Transform t)
    {
        return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
    }

    /// <summary>
    /// The screen: each active label, sprite, toggle and progress bar, then the camera's x.
    /// </summary>
    public static string Look()
    {
        StringBuilder sb = new StringBuilder();
        // Without the true flag only active objects are found. Each is printed by the first type
        // test it passes.
        foreach (MonoBehaviour mb in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
        {
            if (mb is UILabel lbl)
            {
                sb.AppendLine(lbl.name + ": " + lbl.text);
            }
            else if (mb is UISprite spr)
            {
                sb.AppendLine(spr.name + ": " + spr.spriteName);
            }
            else if (mb is UIToggle tog)
            {
                sb.AppendLine(tog.name + ": " + (tog.value ? "on" : "off"));
            }
            else if (mb is UIProgressBar prg)
            {
                sb.AppendLine(prg.name + ": " + prg.value.ToString("0.00", CultureInfo.InvariantCulture));
            }
        }
        Camera cam = Camera.main;
        sb.AppendLine("camera x: " + (cam == null ? "none" : cam.transform.position.x.ToString("0.00", CultureInfo.InvariantCulture)));
        return sb.ToString();
    }

    static void Main()
    {
        Console.WriteLine("Commands: tap, click NAME, wait S, look, quit");
        Start();
        string strLine;
        while ((strLine = Console.ReadLine()) != null)
        {
            // A split count of 2 keeps the rest of the line as one argument, so click Main Camera
            // reaches Click whole. A blank line gives no parts and is skipped.
            string[] parts = strLine.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
            if (parts.Length == 0)
            {
                continue;
            }
            switch (parts[0])
            {
                case "tap":
                    Tap();
                    break;
                case "click":
                    Console.WriteLine(parts.Length > 1 ? Click(parts[1]) : "click what?");
                    break;
                case "wait":
                    if (parts.Length > 1 && float.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float fSeconds))
                    {
                        Wait(fSeconds);
                    }
                    else
                    {
                        Console.WriteLine("wait how many seconds?");
                    }
                    break;
                case "look":
                    Console.Write(Look());
                    break;
                case "quit":
                    return;
                default:
                    Console.WriteLine("unknown command: " + parts[0]);
                    break;
            }
        }
    }
}
