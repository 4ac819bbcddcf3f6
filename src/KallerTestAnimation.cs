/*
 * Each frame it pins track 0 of the Spine animation to the 0.1–0.2 window and forces the child
 * Animator into one fixed state.
 */
using UnityEngine;
using Spine.Unity;

public class KallerTestAnimation : MonoBehaviour {

	private SkeletonAnimation ani ;
	private Animator animator;
	void Start () {
		ani = GetComponent<SkeletonAnimation> ();
		animator = GetComponentInChildren<Animator> ();

	}
	
	// Update is called once per frame
	void Update () {
		if (ani != null) {
			ani.state.GetCurrent ( 0).AnimationStart = 0.1f;
			ani.state.GetCurrent ( 0).AnimationEnd = 0.2f;
		}
		AnimatorClipInfo[] infos = animator != null ? animator.GetCurrentAnimatorClipInfo(0) : null;

		if (animator != null)
			animator.Play("ass_jump_left_0");
	}
}
