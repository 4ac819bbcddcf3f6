/*
 * Implementers receive hits through Damage, which takes a single DamageInfo argument.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit {
	public interface IHurtable {
        void Damage(DamageInfo info);
	}
}
