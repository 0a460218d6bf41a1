/*
 * Destroys its own object a hundredth of a second after it starts.
 */
using UnityEngine;

public class StartLoadedDel : MonoBehaviour {

    void Start()
    {
        Destroy(gameObject, 0.01f);
    }
}
