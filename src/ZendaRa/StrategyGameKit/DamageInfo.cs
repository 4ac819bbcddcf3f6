/*
 * Carries one hit from its source to a hurt box: the damage box, the causer's velocity, the
 * projectile settings and, optionally, the attacking character. Hurt boxes set shootPart to their
 * own transform before passing the info to Character.Damage.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
	/// <summary>
	/// 伤害信息：当前伤害触发源，伤害数值，伤害引起的删除，伤害引起的特效等等
	/// </summary>
	public class DamageInfo
	{
        private DamageBox damageBox;
        private Character attackCharacter;
        /// <summary>
        /// character defaults to null, but PlayerHurtBox and OpponentHurtBox read
        /// AttackCharacter.Attacks, so any info sent to them needs an attacker.
        /// </summary>
        public DamageInfo(DamageBox damageBox, Vector3 causerVelocity, ProjectileData projectileData,Character character=null)
		{
            this.damageBox = damageBox;
            this.damageCauserVelocity = causerVelocity;
			this.ProjectileData = projectileData;
            this.attackCharacter = character;
        }

        public DamageBox DamageBox
        {
            get
            {
                return damageBox;
            }
        }
        public virtual CharacterPart CharacterPart {
			get;set;
		}
        public virtual string BoneName
        {
            get;set;
        }
        public virtual ProjectileData ProjectileData {
			get;set;
		}
        public virtual Vector3 damageCauserVelocity {
            get;set;
        }
        public virtual Transform shootPart
        {
            get;set;
        }

        public Character AttackCharacter
        {
            get { return attackCharacter; }
            set { attackCharacter = value; }
        }
        
    }
}
