/*
 * Two public methods that each deactivate this GameObject rather than destroying it.
 */
using UnityEngine;

public class DestroyUI : MonoBehaviour {
    public void DestroyFont ()
    {
        this.gameObject.SetActive(false);
    }

    public void DestroyCri()
    {
        this.gameObject.SetActive(false);
    }
}
