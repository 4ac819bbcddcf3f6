using UnityEngine;

namespace Spine.Unity {
	/// <summary>Instance components implementing this interface provide access to a SkeletonDataAsset.</summary>
	public interface ISkeletonComponent {
		SkeletonDataAsset SkeletonDataAsset { get; }
		/// <summary>
		/// This has the same signature as ISkeletonAnimation.Skeleton, so one public property
		/// satisfies both interfaces.
		/// </summary>
		Skeleton Skeleton { get; }
	}
}
