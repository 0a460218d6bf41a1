/*
 * Keeps a static instance and a list of registered UI objects. It destroys every registered one
 * before opening a new UI prefab under the UI root, and converts points between the main camera
 * and NGUI's UI camera.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIManager : MonoBehaviour
{
    public static UIManager _instance;


    public GameObject uisShowScoreLv1;
	public GameObject uisShowScoreLv2;
	public GameObject uisShowScoreLv3;
	public GameObject uisShowScoreADS;
    public GameObject uisShowScoreADS_X5;
    public GameObject uisShowAddBalls;
    public GameObject uisBadball;
    public GameObject uisShowPlay;
    public GameObject Falidui;
    [HideInInspector]
    public List<GameObject> lstAllUI;

    void Awake()
    {
        _instance = this;
		lstAllUI = new List<GameObject>();
    }
    // Use this for initialization
    void Start()
    {
	}
	
	public void ShowMainUI()
	{
	}
	
	public void ShowPlayUI()
	{
	}
	
	public void ShowFailedUI()
	{
	}
	
	public void AddToUImanager(GameObject objUI)
	{
		lstAllUI.Add(objUI);
	}
	
	public void RemoveFromUImanager(GameObject objUI)
	{
		lstAllUI.Remove(objUI);
	}
    
    public void CloseAllOpenedUI()
    {
        // Destroys each registered object, then empties the list so no destroyed object stays
        // referenced.
        for (int i = 0; i < lstAllUI.Count; i++)
        {
            Destroy(lstAllUI[i]);
        }
		lstAllUI.Clear();
    }
    
    public GameObject LoadOpenUIAndCloseOtherUI(GameObject objUI)
    {
        CloseAllOpenedUI();
        // The new instance is returned but not added to lstAllUI; only AddToUImanager adds
        // entries.
        return NGUITools.AddChild(UIGetRoot.objUIRoot,objUI);
    }

	public void LoadOpenUI(GameObject objUI)
	{
		NGUITools.AddChild(UIGetRoot.objUIRoot,objUI);
	}
	
	public void JustCloseUI(GameObject objUI)
	{
        Destroy(objUI);
	}

	public Vector3 WorldToUI(Vector3 point)
	{
		Vector3 screen_position = Camera.main.WorldToScreenPoint(point);
		// Depth is set to 0 before the point is mapped back through the UI camera.
		screen_position.z = 0;
		return UICamera.mainCamera.ScreenToWorldPoint(screen_position);
	}
	
	public Vector3 UIToWorld(Vector3 point)
	{
		Vector3 screen_position = UICamera.mainCamera.WorldToScreenPoint(point);
        // A depth of 1 places the result one unit in front of the main camera.
        screen_position.z = 1;
		return Camera.main.ScreenToWorldPoint(screen_position);
	}
}
