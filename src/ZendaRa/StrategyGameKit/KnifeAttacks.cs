/*
 * Melee variant of the gun attack: DoAttack fires through GunManager, sets AnimationState to
 * attackgun0_thorn and switches both arm bones of the character's GunAttacks to Follow mode;
 * unlike the gun, it neither checks nor spends ammo.
 */
using UnityEngine;
using ZendaRa.StrategyGameKit;
using Spine.Unity;


namespace ZendaRa.StrategyGameKit
{
    public class KnifeAttacks : GunAttacks
    {
        public KnifeAttacks() { }
        protected override void DoAttack(AttackData attackData)
        {
            gunManager.Fire(attackData);
            Debugx.Log("knife attack !!!");
            character.AnimationState = AnimationState.attackgun0_thorn;
            GunAttacks tempGunAttack = (GunAttacks)(character.Attacks);
            if (tempGunAttack != null)
            {
                tempGunAttack.gunRootTransform1.GetComponent<SkeletonUtilityBone>().mode = SkeletonUtilityBone.Mode.Follow;
                tempGunAttack.gunRootTransform2.GetComponent<SkeletonUtilityBone>().mode = SkeletonUtilityBone.Mode.Follow;
            }
        }

    }
}
