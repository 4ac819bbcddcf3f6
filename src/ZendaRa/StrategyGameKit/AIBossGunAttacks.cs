using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// A boss's gun: AIBossAttackRange's trigger reports the player, whichever way the boss faces;
    /// when the player leaves it the boss walks at it again. playerDistance is the horizontal
    /// distance to the player; within maxPlayerDistance the boss's hits push the player away.
    /// </summary>
    public class AIBossGunAttacks : AIGunAttacks
    {
        [HideInInspector]
        public float playerDistance;
        public float maxPlayerDistance = 3f;

        public void FindPlayer(Collider2D collision)
        {
            Character target = collision.GetComponentInParent<Character>();
            if (target == null || target.ai != null)
            {
                return;
            }
            if (player == null)
            {
                See(target.transform);
            }
            playerDistance = Mathf.Abs(player.position.x - transform.position.x);
        }

        public void LeavePlayer(Collider2D collision)
        {
            Character target = collision.GetComponentInParent<Character>();
            if (player != null && target != null && target.transform == player)
            {
                Lose(AIState.moving);
            }
        }
    }
}
