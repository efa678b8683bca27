/*
 * Shows a short pickup flash that blinks its Background sprite between two materials and its Label
 * text between white and black each frame, then destroys itself once its lifetime runs out. Awake
 * finds both children, so setPowerupLabel works only after Awake.
 */
using UnityEngine;

public class PowerupGetEffectScript : MonoBehaviour {
	
	public Material blueMaterial;
	public Material yellowMaterial;
	
	float blinkInterval = 0.06f;
	
	float lifetime = 0.45f;
	
	private TextMesh myLabel;
	private SpriteRenderer myBackground;
	
	
	// Use this for initialization
	void Awake () {
		myLabel = this.gameObject.transform.FindChild("Label").GetComponent<TextMesh>();
		myBackground = this.gameObject.transform.FindChild("Background").GetComponent<SpriteRenderer>();
		if (!myLabel || !myBackground) {
			Debug.LogError("PowerupGetEffect:: Error! Cannot find Background/Label!");
		}
		myLabel.renderer.sortingLayerName = "Foreground";
		myLabel.renderer.sortingOrder = 4;
		myBackground.renderer.material = blueMaterial;
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	    
		lifetime -= Time.deltaTime;
		
		// Ping-pongs 0 to 1 and back every 0.12 s, so Time.time 0.03 gives 0.5. Global time keeps
		// effects spawned together blinking in step.
		float lerpPosition = Mathf.PingPong(Time.time, blinkInterval) / blinkInterval;
		myBackground.renderer.material.Lerp(blueMaterial, yellowMaterial, lerpPosition);
		myLabel.color = Color.Lerp(Color.white, Color.black, lerpPosition);
		
		if (lifetime <= 0) {
			Destroy(this.gameObject);
		}
	}
	
	
	/**************************
	*
	* 	SETTERS
	*
	**************************/
	
	public void setPowerupLabel(string pLabel) {
		myLabel.text = pLabel;
	}
}
