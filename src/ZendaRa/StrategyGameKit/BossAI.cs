using UnityEngine;
namespace ZendaRa.StrategyGameKit{
	/// <summary>
	/// Start and Update are empty, so this component adds no per-frame behaviour.
	/// </summary>
	public class BossAI : AI {
		
		void Start () {
		}
		
		// Update is called once per frame
		void Update () {
		}
		
	}
}
