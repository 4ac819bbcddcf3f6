using System.Collections;
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// A pooled shot (the knife's hit box too), fired by a GunManager. The first hurt box of a
    /// living character of another side that it touches takes the hit, with the shooter as
    /// AttackCharacter, and the bullet goes back to its pool; so it does after lifeTime seconds.
    /// </summary>
    public class Bullet : PoolObject
    {
        public float lifeTime = 2f;
        [HideInInspector]
        public Character character;
        private Rigidbody2D rigid;

        public Rigidbody2D Rigidbody2D
        {
            get
            {
                if (rigid == null)
                {
                    rigid = GetComponent<Rigidbody2D>();
                }
                return rigid;
            }
        }

        public void Init()
        {
            StopAllCoroutines();
            StartCoroutine(ReturnToPool());
        }

        IEnumerator ReturnToPool()
        {
            yield return new WaitForSeconds(lifeTime);
            ResourceManager.Instance.ReturnObjectToPool(gameObject, false);
        }

        void OnTriggerEnter2D(Collider2D collision)
        {
            CharacterHurtBox hurtBox = collision.GetComponent<CharacterHurtBox>();
            if (character == null || hurtBox == null || hurtBox.Character == null
                || hurtBox.Character == character || hurtBox.Character.CharacterType == character.CharacterType
                || hurtBox.Character.Blood <= 0)
            {
                return;
            }
            hurtBox.Damage(new DamageInfo(null, Rigidbody2D.velocity, null, character));
            ResourceManager.Instance.ReturnObjectToPool(gameObject, false);
        }
    }
}
