using UnityEngine;

public class ThrowawayInputRemapTest : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// Keys are read from the IMGUI Event in OnGUI so the pressed KeyCode can be logged.
	/// </summary>
	void OnGUI() {
	    if(Input.anyKeyDown) {
	        Event e = Event.current;
	        // OnGUI runs several times per frame; only key events carry a keyCode.
	        if(e.isKey) {
	            Debug.Log("Detected key code: " + e.keyCode);
	        }
	    }
	}
	
} // End of remapping test
