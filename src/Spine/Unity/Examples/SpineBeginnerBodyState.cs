/*
 * Three body states for a beginner example: Idle, Running and Jumping.
 */
namespace Spine.Unity.Examples {
	public enum SpineBeginnerBodyState {
		Idle,
		Running,
		Jumping,
	}
}
