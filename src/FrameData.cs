/*
 * Component that attaches a single int FrameID to its GameObject.
 */
using UnityEngine;


public class FrameData : MonoBehaviour {
	public int FrameID;
}
