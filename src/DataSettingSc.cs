using UnityEngine;

public class DataSettingSc : MonoBehaviour {
	void Awake() {
		DataReader.Instance.SetData();
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
