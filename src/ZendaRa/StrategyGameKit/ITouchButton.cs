using UnityEngine;

namespace ZendaRa.StrategyGameKit {
	/// <summary>
	/// A single ButtonState value reports NONE, DOWN, HELD or UP for this control.
	/// </summary>
	public interface ITouchButton {
		/// <summary>
		/// Represents the joystick's current status
		/// </summary>
		ButtonState ButtonState { get; }
	}
}
