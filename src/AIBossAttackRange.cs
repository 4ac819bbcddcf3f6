/*
 * Feeds a boss's gun attack from its trigger collider: a collider staying inside is passed to
 * FindPlayer each physics step, and a collider leaving is passed to LeavePlayer. LateUpdate turns
 * the boss toward the attack component's player, and nothing happens once Blood is zero or below.
 */
using UnityEngine;
using ZendaRa.StrategyGameKit;
using ZendaRa;

public class AIBossAttackRange : MonoBehaviour
{
    AIBossGunAttacks aiAttack;
    Character character;

    void Start()
    {
        character = GetComponentInParent<Character>();
        if (character != null)
        {
            aiAttack = (AIBossGunAttacks)character.Attacks;
        }
    }
    void LateUpdate()
    {
        if (character.Blood <= 0)
        {
            return;
        }

        if (aiAttack.player != null)
        {
            float playerX = aiAttack.player.position.x;
            float enemyX = character.transform.position.x;
            float scaleX = character.transform.localScale.x;
            // A negative product means the boss faces away from the target, so it is switched.
            if (scaleX * (playerX - enemyX) < 0)
            {
                character.SwitchDirection();
            }
        }
    }

    void OnTriggerStay2D(Collider2D collision)
    {
        if (character.Blood <= 0)
        {
            return;
        }
        aiAttack.FindPlayer(collision);
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        if (character.Blood <= 0)
        {
            return;
        }
        aiAttack.LeavePlayer(collision);
    }
}
