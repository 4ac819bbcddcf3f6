using System;
using Debug = UnityEngine.Debug;
using UnityEngine;
using UnityEngine.UI;

namespace ZendaRa {
	/// <summary>
	/// Exception is 0, so a default value reads as Exception rather than Disconnect.
	/// </summary>
	public enum DisType {
		Exception,
		Disconnect,
	}
}
