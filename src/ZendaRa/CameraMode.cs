/*
 * Camera modes, with None as zero, the default value for a field of this type.
 */
using UnityEngine;

namespace ZendaRa {
	public enum CameraMode {
		None,
		FollowTarget,
		Shake,
		Zoom,
		TwoPlayerDuel,
		ShootKnife,
	}
}
