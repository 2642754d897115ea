/*
 * Pools effect objects: one snow instance switched on or off on demand, and five hit instances
 * used in rotation, each shown for 0.2 seconds by a coroutine. Instance finds the scene's
 * component on first use.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EffectSc : MonoBehaviour {

	private static EffectSc _Instance;

	public static EffectSc Instance {
		get{
			if(_Instance == null){
				_Instance = FindObjectOfType(typeof(EffectSc)) as EffectSc;
			}
			return _Instance;
		}
	}
	
	public enum EFFECT
	{
		SNOW = 0,
		//HIT
		HIT,
	};
	
	public EFFECT effect;
	
	public GameObject[] EffectPrefab = new GameObject[2];
	
	public GameObject snow;
	
	public List<GameObject> Hit = new List<GameObject>();
	
	public int HitIndex;

	// Use this for initialization
	void Start () {
		snow = Instantiate(EffectPrefab[0]) as GameObject;
		snow.SetActive(false);
		
		// The pool size of five must match the wrap limit on HitIndex in EffectSetActive.
		for(int i=0; i<5; i++){
			Hit.Add(Instantiate(EffectPrefab[1]) as GameObject);
			Hit[i].transform.localPosition = new Vector3(0.26f, -0.46f, 0);
			Hit[i].SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void EffectSetActive(EFFECT e, bool state){
		switch(e){
		case EFFECT.SNOW:
			if(snow != null){
				snow.SetActive(state);
			}
			break;
		
		case EFFECT.HIT:
			// Uses the current slot, then advances, so successive hits use slots 0 to 4 and start
			// again at 0. The state argument is ignored for HIT.
			StartCoroutine(HitEffect(HitIndex));
			HitIndex++;
			if(HitIndex >= 5){
				HitIndex = 0;
			}
			break;
		}
	}
	
	public IEnumerator HitEffect(int index){
		if(Hit[index] != null){
			Hit[index].SetActive(true);
		}
		yield return new WaitForSeconds(0.2f);
		if(Hit[index] != null){
			Hit[index].SetActive(false);
		}
	}
}
