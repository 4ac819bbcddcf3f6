using UnityEngine;

namespace Spine.Unity {
	/// <summary>Instance components implementing this interface provide access to an Animation State object.</summary>
	public interface IAnimationStateComponent {
		/// <summary>Returns the Spine.AnimationState of this component.</summary>
		AnimationState AnimationState { get; }
	}
}
