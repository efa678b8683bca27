/*
 * Moves a laser shot upward and, when it touches a brick, damages the brick and removes the shot;
 * touching a barrier just removes it.
 */
using UnityEngine;

public class LaserBeamScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		gameObject.rigidbody2D.velocity =  new Vector2(0,7);
	}
	
	// Update is called once per frame
	void Update ()
    {    
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Brick"))
        {
            other.gameObject.GetComponent<BrickScript>().doDamage(BrickScript.D_LaserBeam);
            Destroy(this.gameObject);
        }
        else if (other.gameObject.CompareTag("Barrier"))
        {
            // Any other tag lets the shot pass through unchanged.
            Destroy(this.gameObject);
        }

    }
}
