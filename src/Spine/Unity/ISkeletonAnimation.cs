using UnityEngine;

namespace Spine.Unity {
	/// <summary>
	/// Handlers get the component that raised the event, so one handler can serve several
	/// skeletons. Inside Spine.Unity, AnimationState resolves to Spine.AnimationState, not the
	/// ZendaRa.StrategyGameKit enum of the same name.
	/// </summary>
	public delegate void UpdateBonesDelegate (ISkeletonAnimation animated);

	/// <summary>
	/// Instance components implementing this interface provide access to an Skeleton object
	/// and expose delegates invoked after UpdateLocal, UpdateWorld and in the end of the
	/// update process (after bones are applied to the update target).
	/// </summary>
	public interface ISkeletonAnimation {
		/// <summary>
		/// Occurs after the AnimationState is applied to the Skeleton.
		/// Allows you to apply constraints or fully override skeleton pose.
		/// </summary>
		event UpdateBonesDelegate UpdateLocal;

		/// <summary>
		/// Occurs after the world transforms are computed for the skeleton.
		/// Allows you to apply post-world modifications such as SetAttachment().
		/// </summary>
		event UpdateBonesDelegate UpdateWorld;

		/// <summary>
		/// Occurs after all world transforms and modifications. Called before
		/// the skeleton is applied to the update target (Mesh, MeshRenderer,
		/// SkeletonRenderer, SkeletonPartsRenderer).
		/// </summary>
		event UpdateBonesDelegate UpdateComplete;

		/// <summary>Allows you to manually call the IAnimationStateComponent.AnimationState's Apply(skeleton) method.</summary>
		/// <remarks>In other words, manually override the Spine.Skeleton with animation data.</remarks>
		void LateUpdate ();

		/// <summary>Returns the Spine.Skeleton of this component.</summary>
		Skeleton Skeleton { get; }
	}
}
