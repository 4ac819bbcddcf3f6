/*
 * Reacts to a bullet entering one body part by pausing the animator so the limb moves under
 * physics. A hit count then picks the outcome: either a small push, with the bullet returned to
 * the pool and the animator restored after 0.1 s, or a ragdoll death.
 */
using UnityEngine;
using ZendaRa;
using System.Collections;
using ZendaRa.StrategyGameKit;

public class BodyComponent : MonoBehaviour
{
    int woundLevel = 0;
    public BodyType bodyType;
    Rigidbody2D rigidbody2D;
    Character character;
    public Rigidbody2D Rigidbody2D
    {
        get
        {
            return rigidbody2D;
        }
    }
    void Start()
    {
        rigidbody2D = this.GetComponent<Rigidbody2D>();
        character = GetComponentInParent<Character> ();
    }
    void OnTriggerEnter2D(Collider2D collider)
    {
        Bullet bullet = collider.gameObject.GetComponent<Bullet>();
        if(bullet!=null)
            StartCoroutine(HitBody(bullet));
    }
    /// <summary>
    /// One counter for each character, kept by its first body part and shared by all its parts.
    /// The hit that brings it to zero triggers the ragdoll kill.
    /// </summary>
    int counter = 1;
    IEnumerator HitBody(Bullet bullet)
    {
        Animator animator = character.animator;
        animator.enabled = false;
        Vector2 velocity = bullet.Rigidbody2D.velocity.normalized;
        BodyComponent first = character.GetComponentInChildren<BodyComponent>();

        // Because the counter starts at 1 and is only lowered here, the first bullet on any part
        // brings it to zero.
        first.counter--;
        if (first.counter == 0)
        {
            // Every rigidbody in the character becomes dynamic with gravity, so the whole body
            // falls as a ragdoll while the animator stays off.
            Rigidbody2D[] RBs = character.GetComponentsInChildren<Rigidbody2D>();
            foreach(Rigidbody2D RB in RBs)
            {
                RB.gravityScale = 1;
                RB.bodyType = RigidbodyType2D.Dynamic;
            }
            // This force is 100 times the survivable push of 5 and throws the struck part along
            // the bullet's direction.
            rigidbody2D.AddForce(velocity * 500f, ForceMode2D.Force);
            character.Kill(null);
        }
        else
        {
            ResourceManager.Instance.ReturnObjectToPool(bullet.gameObject, false);
            rigidbody2D.AddForce(velocity * 5, ForceMode2D.Force);
            yield return new WaitForSeconds(0.1f);
            animator.enabled = true;
        }

    }
}
