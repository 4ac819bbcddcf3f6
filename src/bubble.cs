/*
 * Destroys this bubble on its first collision with any 2D collider.
 */
using UnityEngine;

public class bubble : MonoBehaviour {

	void OnCollisionEnter2D(Collision2D other)
	{
		Destroy (this.gameObject);
	}
}
