/*
 * These tests exercise helpers directly: the loading scene, UIManager panels and coordinate
 * conversion, and two standalone behaviours, Laser and the tween demos. Objects built in code are
 * kept inactive while their references are wired, then activated, so their start-up code already
 * sees those references. Engine.RunFrame advances exactly one frame, so a pending scene load or
 * panel change has happened before the assertions read the results.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SceneTests
{
    [Fact]
    public void TheLoadingScreenCyclesItsDotsThenLoadsTheNamedScene()
    {
        Play.Start();
        // STR_LOADSCENE names the scene the loading scene opens next. After one frame the menu is
        // gone and the loading screen is up.
        SceneGlobal.STR_LOADSCENE = "Play";
        SceneGlobal._instance.LoadLoadScene();
        Engine.RunFrame();
        Assert.Empty(Object.FindObjectsOfType<MainUI>());
        LoadingScene loading = Object.FindObjectsOfType<LoadingScene>().Single();
        Transform spinner = Object.FindObjectsOfType<LoadRotate>().Single().transform;

        // At 0.35 seconds the label shows two dots and the spinner stands at 270 degrees. By 0.65
        // seconds the named scene has replaced the loading screen and B_ISGAMEED is set.
        Host.Wait(0.35f);
        Assert.Equal("Loading..", loading.lblLoading.text);
        Assert.Equal(270, spinner.eulerAngles.z, 1);
        Host.Wait(0.3f);
        Assert.Single(Object.FindObjectsOfType<MainUI>());
        Assert.Empty(Object.FindObjectsOfType<LoadingScene>());
        Assert.True(SceneGlobal.B_ISGAMEED);
    }

    [Fact]
    public void PanelsOpenUnderTheUIRootAndCloseAndPointsConvertBetweenWorldAndUI()
    {
        Play.Start();
        UIManager ui = UIManager._instance;
        GameObject prefab = new GameObject("Panel");
        prefab.AddComponent<UILabel>().text = "Hi";
        ui.LoadOpenUI(prefab);
        Transform root = UIGetRoot.objUIRoot.transform;
        GameObject panel = root.GetChild(root.childCount - 1).gameObject;
        Assert.Equal("Hi", panel.GetComponent<UILabel>().text);

        // The first panel is registered, so LoadOpenUIAndCloseOtherUI removes it when the second
        // panel opens as the UI root's last child.
        ui.AddToUImanager(panel);
        GameObject panel2 = ui.LoadOpenUIAndCloseOtherUI(prefab);
        Engine.RunFrame();
        Assert.Equal(panel2.transform, root.GetChild(root.childCount - 1));
        Assert.DoesNotContain(panel.transform, Enumerable.Range(0, root.childCount).Select(root.GetChild));
        ui.JustCloseUI(panel2);
        Engine.RunFrame();
        Assert.DoesNotContain(panel2.transform, Enumerable.Range(0, root.childCount).Select(root.GetChild));

        Vector3 vecCamera = Camera.main.transform.position;
        // The point under the camera maps to UI zero. A round trip from world to UI and back lands
        // at the camera plus one forty-fifth of the point's offset from it.
        Assert.Equal(Vector3.zero.ToString(), ui.WorldToUI(new Vector3(vecCamera.x, vecCamera.y, 0)).ToString());
        Vector3 vecPoint = new Vector3(10, 5, 0);
        Assert.Equal((vecCamera + (vecPoint - vecCamera) / 45).ToString(), ui.UIToWorld(ui.WorldToUI(vecPoint)).ToString());
    }

    [Fact]
    public void TheLaserFollowsItsTwoEnds()
    {
        Play.Start();
        GameObject go = new GameObject("Laser");
        go.SetActive(false);
        Laser laser = go.AddComponent<Laser>();
        laser.line = go.AddComponent<LineRenderer>();
        laser.transEndPos = new GameObject("End").transform;
        go.SetActive(true);
        go.transform.position = new Vector3(1, 2, 0);
        laser.transEndPos.position = new Vector3(7, -3, 0);
        // One frame copies the object's position and the end's position into the line's two
        // points.
        Engine.RunFrame();
        Assert.Equal(go.transform.position.ToString(), laser.line.GetPosition(0).ToString());
        Assert.Equal(laser.transEndPos.position.ToString(), laser.line.GetPosition(1).ToString());
    }

    [Fact]
    public void BasicsAndSequencesTweenTheirTargets()
    {
        Play.Start();
        GameObject go = new GameObject("Tweens");
        go.SetActive(false);
        Basics basics = go.AddComponent<Basics>();
        basics.cubeA = new GameObject("cubeA").transform;
        basics.cubeB = new GameObject("cubeB").transform;
        Transform target = new GameObject("target").transform;
        go.AddComponent<Sequences>().target = target;
        go.SetActive(true);

        // After one second both cubes are near (-2, 2, 0), and the target is at height 2, turned
        // 135 degrees. After two seconds cubeA is back at the origin and the target is at (4, 2,
        // 0), squashed to 0.2 high. After eight seconds the target is at the origin at full
        // height.
        Host.Wait(1);
        Assert.True(Vector3.Distance(basics.cubeA.position, new Vector3(-2, 2, 0)) < 0.1f);
        Assert.True(Vector3.Distance(basics.cubeB.position, new Vector3(-2, 2, 0)) < 0.1f);
        Assert.Equal(2, target.position.y, 1);
        Assert.Equal(135, target.eulerAngles.y, 0);
        Host.Wait(1);
        Assert.True(basics.cubeA.position.magnitude < 0.1f);
        Assert.True(Vector3.Distance(target.position, new Vector3(4, 2, 0)) < 0.1f);
        Assert.Equal(0.2f, target.localScale.y, 1);
        Host.Wait(6);
        Assert.True(target.position.magnitude < 0.01f);
        Assert.Equal(1, target.localScale.y, 2);
    }
}
