/*
 * A boss variant without patrol setup. Init sets health from the monster data, starts in the
 * moving state and adds AIBossGunAttacks. While moving, Decide walks the boss toward the main
 * character's x position.
 */
using UnityEngine;
namespace ZendaRa.StrategyGameKit
{
    public class OpponentBossAI : OpponentAI
    {
        /// <summary>
        /// Does not call the base Init, so no patrol points, decide times or weapon-number gun are
        /// set up.
        /// </summary>
        public override void Init(Character character)
        {
            this.character = character;
            input = GetComponent<OpponentInput>();

            character.MaxBlood = GameData.Instance.monsterDataDictionary[character.CharacterId].Health;
            character.Blood = character.MaxBlood;
            aiState = AIState.moving;
            gameObject.AddComponent<AIBossGunAttacks>();
        }
        // 决策
        public override CharacterState Decide()
        {
            if (aiState == AIState.attacking)
            {
                //stop immediately
                moveDir = 0;
            }

            if (aiState == AIState.stop)
            {
                moveDir = 0;
            }
            else if (aiState == AIState.moving)
            {      //移动状态
                character.AnimationState = AnimationState.walk;
                moveDir = (int)Mathf.Sign(CustomData.Instance.dataUnion.mainCharacter.transform.position.x - transform.position.x);
            }
            else if (aiState == AIState.attacking)
            {
                //攻击
                moveDir = 0;
            }

            return character.State;
        }

    }
}
