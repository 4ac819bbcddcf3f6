/*
 * Hit receiver on a character's collider that finds its owning Character at startup and reacts to
 * incoming DamageInfo. The base Damage pushes the character relative to the damage box and plays
 * the box's hit effect. It also marks the character dead when its Blood is already zero or below,
 * but it does not lower Blood itself.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// 人物受击盒子
    /// </summary>
    public class CharacterHurtBox : MonoBehaviour, IHurtable
    {
        public CharacterPart part;
        protected Character character;
        public virtual Character Character
        {
            get
            {
                return character;
            }
        }

        void Awake()
        {
        }
        void Start()
        {
            if (character == null)
            {
                character = gameObject.GetComponentInParent<Character>();
            }

            if (character == null)
            {
                Debug.LogError("Unable to find Enemy for EnemyHurtBox");
            }

        }

        public virtual void Damage(DamageInfo info)
        {
            DamageBoxData dData = info.DamageBox.DamageBoxData;
            Vector3 attackPoint = info.DamageBox.transform.position;
            Vector3 targetPoint = character.transform.position;
            // A damage box to the right of the target gives -1; for example, a box at x=5 and a
            // target at x=2 give -1, and equal x gives 1. The effect receives the opposite sign.
            int dir = attackPoint.x > targetPoint.x ? -1 : 1;
            if (dData.targetShift > 0)
            {
                character.PushCharacter(dData.targetShift, dData.targetShiftTime, dir);
            }
            Debug.Log(dData.targetEffectId);
            Singleton<ParticleManager>.Instance.PlayEffect(dData.targetEffectId, attackPoint,character.transform,-dir);
            if (character.Blood <= 0)
            {
                character.State =CharacterState.Dead;
                return;
            }
        }
    }
}
