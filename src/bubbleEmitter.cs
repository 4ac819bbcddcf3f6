/*
 * Repeatedly spawns a bubble here once a second, moving right when side is true and left
 * otherwise, always downward at a random speed.
 */
using UnityEngine;
using System.Collections;

public class bubbleEmitter : MonoBehaviour {

	public GameObject bubble;
	public bool side;
	void Start ()
	{
        StartCoroutine (emit());
	}
	
	IEnumerator emit() 
	{
		GameObject newBubble = Instantiate (bubble, this.transform.position, Quaternion.identity);
		if (side) {
			newBubble.GetComponent<Rigidbody2D> ().velocity = new Vector2 (Random.Range (2f, 5f), Random.Range (-0.1f, -10f));
		} else {
			newBubble.GetComponent<Rigidbody2D> ().velocity = new Vector2 (Random.Range (-2f, -5f), Random.Range (-0.1f, -10f));
		}
		yield return new WaitForSeconds (1F);
		// Each run starts the next instead of looping, so emission lasts as long as this
		// behaviour's coroutines keep running.
		StartCoroutine (emit ());
	}
}
