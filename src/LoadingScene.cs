/*
 * Shows a loading screen. It resets the time scale to 1 and cycles the label through zero to three
 * trailing dots every 0.3 seconds. After half a second it asynchronously loads the scene named in
 * SceneGlobal.STR_LOADSCENE.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingScene : MonoBehaviour 
{
    public UILabel lblLoading;

	void Start ()
    {
        Time.timeScale = 1;
        InvokeRepeating("ShowTextChange", 0.0f, 0.3f);
        Invoke("LoadLevelScene",0.5f);    
    }
    void ShowTextChange()
    {
        // Text outside these four values is left unchanged, so the label must start as one of them
        // for the dots to cycle.
        if(lblLoading.text== "Loading")
        {
            lblLoading.text = "Loading.";
        }
        else if (lblLoading.text == "Loading.")
        {
            lblLoading.text = "Loading..";
        }
        else if (lblLoading.text == "Loading..")
        {
            lblLoading.text = "Loading...";
        }
        else if (lblLoading.text == "Loading...")
        {
            lblLoading.text = "Loading";
        }
    }
    void OnDestory()
    {
        CancelInvoke("ShowTextChange");
    }
    private void LoadLevelScene()
	{		
		SceneManager.LoadSceneAsync(SceneGlobal.STR_LOADSCENE);
	}
}
