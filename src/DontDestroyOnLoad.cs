/*
 * Keeps the first instance's GameObject alive across scene loads and destroys any later duplicate
 * in Awake.
 */
using UnityEngine;

public class DontDestroyOnLoad : MonoBehaviour {

    private static DontDestroyOnLoad instanceRef;

    // Use this for initialization
    void Awake () 
    {
        if( instanceRef == null )
        {
            instanceRef = this;
            DontDestroyOnLoad( gameObject );
        } else {
            Destroy( gameObject );
        }
    }

    void OnDisable()
    {
        // Only the kept instance clears the slot, so a duplicate being destroyed leaves it set.
        if( instanceRef != this ) {
            return;
        }

        instanceRef = null;
    }
}
