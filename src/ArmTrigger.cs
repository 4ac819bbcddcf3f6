using UnityEngine;

public class ArmTrigger : MonoBehaviour {

	public Transform home;
	int touching;
	void OnTriggerEnter2D(Collider2D other)
	{
		touching++;
	}
	void OnTriggerExit2D(Collider2D other)
	{
		touching--;
	}
	void OnTriggerStay2D(Collider2D other)
	{
		if (other) {
			// Each physics step moves the child named target a tenth of the remaining distance
			// toward the overlapping collider.
			transform.Find ("target").position = Vector2.Lerp (transform.Find ("target").position, other.transform.position, 0.1f);
		} else {
			transform.Find ("target").position = Vector2.Lerp (transform.Find ("target").position, home.position, 0.1f);
		}
	}
	void Update () {
		// With nothing overlapping, the target goes back toward home in the same steps.
		if (touching == 0) {
			OnTriggerStay2D (null);
		}
    }
}
