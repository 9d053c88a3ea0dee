/*
 * A MonoBehaviour whose Start and Update hooks are empty.
 */
using UnityEngine;
public class EffectMananger : MonoBehaviour {


	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
