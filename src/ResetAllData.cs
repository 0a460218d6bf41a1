/*
 * Clicking wipes all saved user data through DataManager and logs it.
 */
using UnityEngine;

public class ResetAllData : MonoBehaviour {

    void OnClick()
    {
        DataManager._instance.ResetAllData();
        Debug.Log("ResetAllData");
    }
}
