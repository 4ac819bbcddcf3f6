/*
 * Hurt box for the player. While the player is alive, it applies the attacker's AttackPower, hands
 * the info to PlayerDeathMovement, and plays blood and a damage sound. It also lets a nearby boss
 * gunner shove the player away.
 */
using UnityEngine;
using System.Collections;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// 玩家受击盒子
    /// </summary>
    public class PlayerHurtBox :CharacterHurtBox
    {
        public bool isIn;

        public override void Damage(DamageInfo info)
        {
            if (character.Blood <= 0)
            {
                return;
            }
            info.shootPart = this.transform;
            character.Damage(info, info.AttackCharacter.Attacks.AttackData.AttackPower);
            character.GetComponent<PlayerDeathMovement>().damageInfo = info;
            Singleton<ParticleManager>.Instance.PlayEffect("Blood/Blood", this.transform.position, transform, character.FacingDirection);
            if (character.isSlowTime)
            {
                AudioManager.Instance.PlayTone("DamagedSlow");
            }
            else
            {
                AudioManager.Instance.PlayTone("Damaged");
            }
            Character att = info.AttackCharacter;
            AIBossGunAttacks bossGunAttacks = att.GetComponent<AIBossGunAttacks>();
            if(bossGunAttacks != null&& bossGunAttacks.playerDistance < bossGunAttacks.maxPlayerDistance)
            {
                // Mathf.Sign returns 1 for zero, so a player at the attacker's exact x is pushed
                // toward +x.
                StartCoroutine(MovePush(Mathf.Sign(transform.position.x - att.transform.position.x)));
            }

        }
        public void Update()
        {
        }

        /// <summary>
        /// Five steps at 7 units per second, each one frame long: at 60 fps that is about 0.117 per
        /// step and 0.58 in total.
        /// </summary>
        public IEnumerator MovePush(float dir)
        {
            for (int i = 0; i < 5; i++)
            {
                yield return new WaitForSeconds(Time.deltaTime);
                character.transform.position += new Vector3(dir * 7f * Time.deltaTime, 0f);
            }
        }
    }
}
