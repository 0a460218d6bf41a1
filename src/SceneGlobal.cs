/*
 * Keeps one persistent object plus static state: the name of the scene to load and a flag.
 * LoadLoadScene sets the flag and switches synchronously to the Loading scene; LoadingScene later
 * reads STR_LOADSCENE.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneGlobal : MonoBehaviour 
{

    public static SceneGlobal _instance;

    public static string STR_LOADSCENE = null;

    public static bool B_ISGAMEED;
   
    void Start ()
    {
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }
    public void LoadLoadScene()
    {
        B_ISGAMEED = true;
        SceneManager.LoadScene("Loading");    
    }
}
