/*
 * Starts loading the Play scene asynchronously as soon as this object starts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameStartLoad : MonoBehaviour 
{
	void Start()
	{
        SceneManager.LoadSceneAsync("Play");
    }
}
