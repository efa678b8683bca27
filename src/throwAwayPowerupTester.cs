using UnityEngine;

public class ThrowAwayPowerupTester : MonoBehaviour {
	
	public GameObject powerupGetEffect;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		
		// Spawns one pickup effect at the origin on each G press.
		if ( Input.GetKeyDown( KeyCode.G ) ) {
			Instantiate(powerupGetEffect, Vector3.zero, Quaternion.identity);
		}
	
	}
}
