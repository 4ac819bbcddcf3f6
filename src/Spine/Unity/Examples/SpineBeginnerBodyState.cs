using Debug = UnityEngine.Debug;
using Spine;
using Spine.Unity;
using Spine.Unity.Examples;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.Rendering;

namespace Spine.Unity.Examples {
	/// <summary>
	/// Idle is 0, so a zero-initialized body state reads as Idle.
	/// </summary>
	public enum SpineBeginnerBodyState {
		Idle,
		Running,
		Jumping,
	}
}
