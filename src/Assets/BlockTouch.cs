/*
 * Turns trigger contacts into changes to the static state in points: entering the object named
 * Cube costs a life, staying in it resets scale and multiplier, and staying in a level block
 * raises the multiplier by a band chosen from this object's height.
 */
using UnityEngine;

public class BlockTouch : MonoBehaviour {
	private string lasttouch;
	// Use this for initialization
	void Start () {
		lasttouch = null;
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnTriggerEnter(Collider other) {
		// Runs once per entry, so each separate contact with Cube removes one life.
		if (other.gameObject.name.Equals("Cube")) {
			points.lifecount--;
		}
	}
	
	void OnTriggerStay(Collider other) {
		if (other.gameObject.name.Equals("Cube")) {
			// A y scale of 1 is below every band's lower bound, so this object earns no level
			// block bonus until it is grown again.
			transform.localScale = new Vector3(1f, 1f, 1f);
			points.multiplier = 1f;
		}
	
		if (other.gameObject.name.Equals("Levelblock1")) {
			lasttouch = other.gameObject.name;
			// Runs on every physics step of the stay, so the bonus piles up; e.g. scale.y 3.0 in
			// Levelblock1 adds 0.3 each step, and a value exactly on a bound such as 2.4 or 7
			// matches no band and adds nothing.
			if (transform.localScale.y > 1.1f && transform.localScale.y < 2.4f) {
				points.multiplier = points.multiplier + 0.2f;
			}
			else if (transform.localScale.y > 2.4f && transform.localScale.y < 4.8f) {
				points.multiplier = points.multiplier + 0.3f;
			}
			else if (transform.localScale.y > 4.8 && transform.localScale.y < 7f) {
				points.multiplier = points.multiplier + 0.4f;
			}
			else if (transform.localScale.y > 7f) {
				points.multiplier = points.multiplier + 1;
			}
		}
		if (other.gameObject.name.Equals("Levelblock2")) {
			lasttouch = other.gameObject.name;
			if (transform.localScale.y > 1.1f && transform.localScale.y < 1.7f) {
				points.multiplier = points.multiplier + 0.2f;
			}
			else if (transform.localScale.y > 1.7f && transform.localScale.y < 3.4f) {
				points.multiplier = points.multiplier + 0.3f;
			}
			else if (transform.localScale.y > 3.4 && transform.localScale.y < 5f) {
				points.multiplier = points.multiplier + 0.4f;
			}
			else if (transform.localScale.y > 5f) {
				points.multiplier = points.multiplier + 1;
			}
		} 
		if (other.gameObject.name.Equals("Levelblock3")) {
			lasttouch = other.gameObject.name;
			// Here the bands are narrower, so growth just above 1.02 already earns the smallest
			// bonus.
			if (transform.localScale.y > 1.02f && transform.localScale.y < 1.1f) {
				points.multiplier = points.multiplier + 0.2f;
			}
			else if (transform.localScale.y > 1.1f && transform.localScale.y < 2.1f) {
				points.multiplier = points.multiplier + 0.3f;
			}
			else if (transform.localScale.y > 2.1 && transform.localScale.y < 3f) {
				points.multiplier = points.multiplier + 0.4f;
			}
			else if (transform.localScale.y > 3f) {
				points.multiplier = points.multiplier + 1;
			}
		}
	}
}
