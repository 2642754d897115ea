/*
 * Attaches a plain integer ID to its game object.
 */
using UnityEngine;

public class UIIndex : MonoBehaviour
{
    public int ID;
}
