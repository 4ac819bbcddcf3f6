/*
 * Pins this object each frame to the "root" bone under the parent's "Down" descendant, except
 * during GroundMovementCrunch, AssassinateMovement or PlayerDeathMovement.
 */
using UnityEngine;
using ZendaRa.StrategyGameKit;

public class FollowPart : MonoBehaviour
{
    Character character;
    Transform target;
    void Start()
    {
        character = transform.GetComponentInParent<Character> ();
        target = transform.parent.FindDeepChild("Down").FindDeepChild("root");
    }

    void Update()
    {
        if(target!=null&&!(character.CurrentMovement is GroundMovementCrunch)&&!(character.CurrentMovement is AssassinateMovement) && !(character.CurrentMovement is PlayerDeathMovement))
            transform.position = target.position;
    }
}
