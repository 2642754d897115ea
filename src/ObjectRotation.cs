/*
 * Spins the object about its local z axis at Value degrees per second, scaled by frame time.
 */
using UnityEngine;

public class ObjectRotation : MonoBehaviour
{
    public float Value;     // degrees per second

    void Update()
    {
        transform.Rotate(0, 0, Value * Time.deltaTime);
    }
}
