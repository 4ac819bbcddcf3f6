/*
 * Hurt box for enemies. It ignores hits once the enemy is dead or when the attacker is on the
 * OpponentSelf layer, turns the enemy toward the main character, then applies the attacker's
 * AttackPower through Character.Damage and plays blood and damage sounds. It replaces the base
 * Damage entirely, so the push, target effect and death state change from CharacterHurtBox do not
 * happen here.
 */
using UnityEngine;
using System.Collections;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// 敌方受击盒子
    /// </summary>
    public class OpponentHurtBox : CharacterHurtBox
    {
        public bool isIn;
        public override void Damage(DamageInfo info)
        {
            if (character.Blood <= 0)
            {
                return;
            }
            if (info.AttackCharacter.gameObject.layer == LayerMask.NameToLayer("OpponentSelf"))
            {
                return;
            }
            Character mainCharacter = CustomData.Instance.dataUnion.mainCharacter;
            if (mainCharacter != null)
            {
                float mainCharacterPos = mainCharacter.transform.position.x;
                float enemyPos = character.transform.position.x;
                float enemyScale = character.transform.localScale.x;
                // For example, scale 1 at x=4 with the main character at x=1 gives 1*(1-4) = -3 <
                // 0, so the enemy switches direction; a product of zero leaves it unchanged.
                if (enemyScale * (mainCharacterPos - enemyPos) < 0)  
                {
                    character.SwitchDirection();
                }
            }
            info.shootPart = this.transform;
            character.Damage(info, info.AttackCharacter.Attacks.AttackData.AttackPower);
            
            Singleton<ParticleManager>.Instance.PlayEffect("Blood/Blood", this.transform.position,transform,character.FacingDirection);
            if (character.isSlowTime)
            {
                AudioManager.Instance.PlayTone("DamagedSlow");
            }
            else
            {
                AudioManager.Instance.PlayTone("Damaged");
            }

        }
        public void Update()
        {
        }

        /// <summary>
        /// After 0.2 seconds, a living enemy gets its hinge joints disabled and its Animator
        /// re-enabled, and OpponentDamageMovement.isStart and isIn are reset.
        /// </summary>
        IEnumerator ReturnToOrg()
        {

            yield return new WaitForSeconds(.2f);
            if (character.Blood > 0)
            {
                HingeJoint2D[] joints = character.GetComponentsInChildren<HingeJoint2D>();
                for (int i = 0; i < joints.Length; i++)
                {
                    joints[i].enabled = false;
                }
                character.GetComponentInChildren<Animator>().enabled = true;
                character.GetComponent<OpponentDamageMovement>().isStart = false;
                isIn = false;
            }
        }
    }

}
