/*
 * Lets a gun enemy notice the main character by horizontal distance alone, passing it to the
 * attack component while within attackRange and releasing it on leaving. After each frame's
 * updates it turns a living enemy to face the attack component's current player.
 */
using UnityEngine;
using ZendaRa.StrategyGameKit;
using ZendaRa;

public class AIAttackRange : MonoBehaviour
{
    public float attackRange = 13f;

    AIGunAttacks aiAttack;
    Character character;
    bool isIn;
    Character mainCharacter;
    void Start()
    {
        character = GetComponentInParent<Character> ();
        if (character != null)
        {
            aiAttack = (AIGunAttacks)character.Attacks;
        }
        mainCharacter = CustomData.Instance.dataUnion.mainCharacter;
    }
    void Update()
    {
        // Only x is compared, so height differences never matter; isIn makes LeavePlayer run once
        // per exit rather than every frame.
        if (Mathf.Abs(character.transform.position.x - mainCharacter.transform.position.x) < attackRange)
        {
            aiAttack.FindPlayer(mainCharacter.transform);
            isIn = true;
        }
        else if (isIn)
        {
            aiAttack.LeavePlayer(mainCharacter.transform);
            isIn = false;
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
            // The signs differ when the enemy faces away: scale 1 with the player 3 units to the
            // left gives 1 × -3 = -3, so it switches.
            if (scaleX * (playerX - enemyX) < 0)
            {
                character.SwitchDirection();
            }
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (character.Blood <= 0)
        {
            return;
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        if (character.Blood <= 0)
        {
            return;
        }
    }
}
