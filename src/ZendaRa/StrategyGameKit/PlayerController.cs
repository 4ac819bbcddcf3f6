using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// The player's reload button and bullet time. The input's BulletTimeButton slows time to a
    /// fifth for bulletTime (scaled) seconds (every character's isSlowTime); then it recharges for
    /// bulletRestoreTime seconds (isStartCollect). FightSceneView.IBulletTime shows both.
    /// </summary>
    public class PlayerController : MonoBehaviour
    {
        public float bulletTime = 1f;
        public float bulletRestoreTime = 10f;
        [HideInInspector]
        public float bulletTimer;
        [HideInInspector]
        public float bulletRestoreTimer;
        [HideInInspector]
        public bool isStartCollect;
        private Character character;

        void Awake()
        {
            character = GetComponent<Character>();
        }

        void Update()
        {
            if (character.isSlowTime)
            {
                bulletTimer += Time.deltaTime;
                if (bulletTimer >= bulletTime)
                {
                    SetSlowTime(false);
                    TimeManager.Instance.SetTimeScale(1f);
                    bulletRestoreTimer = 0;
                    isStartCollect = true;
                }
            }
            else if (isStartCollect)
            {
                bulletRestoreTimer += Time.deltaTime;
                isStartCollect = bulletRestoreTimer < bulletRestoreTime;
            }
            else if (character.Blood > 0 && character.Input.BulletTimeButton == ButtonState.DOWN)
            {
                bulletTimer = 0;
                SetSlowTime(true);
                TimeManager.Instance.SetTimeScale(0.2f);
                FightSceneView.Instance.StartCoroutine(FightSceneView.Instance.IBulletTime());
            }
        }

        private static void SetSlowTime(bool value)
        {
            foreach (Character c in FindObjectsOfType<Character>())
            {
                c.isSlowTime = value;
            }
        }

        void OnDestroy()
        {
            // Leaving the fight in bullet time must not leave the next scene slowed.
            if (character.isSlowTime)
            {
                TimeManager.Instance.SetTimeScale(1f);
            }
        }

        /// <summary>
        /// Reloads the gun in hand when its clip is not full and bullets are left in stock.
        /// </summary>
        public void ChangeBullet()
        {
            GunAttacks gun = (GunAttacks)character.Attacks;
            if (character.GetWeaponIndex() > 0 && gun.CurrBulletNum < gun.cartridgeClipNum && gun.MaxBulletNum > gun.CurrBulletNum)
            {
                GetComponent<ChangeBulletMovement>().isChangeBulet = true;
            }
        }
    }
}
