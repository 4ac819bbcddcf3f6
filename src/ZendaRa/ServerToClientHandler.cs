using Debug = UnityEngine.Debug;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.Events;
using UnityEngine.UI;

namespace ZendaRa {
	/// <summary>
	/// data is untyped; each handler casts it to the type its message carries.
	/// </summary>
	public delegate void ServerToClientHandler(object data);
}
