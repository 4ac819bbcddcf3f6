using System.Collections.Generic;
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// The player's weapons: the seven GunAttacks on the root (0 the knife to 6 the submachine
    /// gun, in component order) fire through the seven GunManagers on the rig's "gebo", in the same
    /// order. PickUpWeapon makes one the character's Attacks and plays its replace_attackgun
    /// clip; AnimationBridge calls CanChangeWeapon after it. The fight view's weapon panel asks
    /// through the input's WeaponButton.
    /// </summary>
    public class ChangeGunMovement : Movement
    {
        public static ChangeGunMovement Instance;
        [HideInInspector]
        public int WeaponIndex = -1;
        [HideInInspector]
        public List<Attacks> attackList;
        private GunManager[] gunManagers;
        private bool isChanging;

        void Awake()
        {
            Instance = this;
            // The guns' Init already shows their bullets, which reads this list.
            attackList = new List<Attacks>(GetComponents<GunAttacks>());
        }

        public override Movement Init(Character character)
        {
            base.Init(character);
            gunManagers = transform.FindDeepChild("gebo").GetComponents<GunManager>();
            for (int i = 0; i < gunManagers.Length; i++)
            {
                gunManagers[i].Init();
            }
            return this;
        }

        void Update()
        {
            ButtonState[] buttons = character.Input.WeaponButton;
            if (buttons == null)
            {
                return;
            }
            for (int i = 0; i < buttons.Length; i++)
            {
                if (buttons[i] == ButtonState.DOWN)
                {
                    buttons[i] = ButtonState.NONE;
                    if (!isChanging && i != WeaponIndex)
                    {
                        PickUpWeapon(i);
                    }
                }
            }
        }

        public override AnimationState AnimationState
        {
            get { return AnimationState.replace_attackgun0 + WeaponIndex; }
        }

        public override bool WantsControl()
        {
            return CanTakeControl && isChanging;
        }

        public void PickUpWeapon(int index)
        {
            WeaponIndex = index;
            for (int i = 0; i < attackList.Count; i++)
            {
                attackList[i].enabled = i == index;
            }
            GunAttacks gun = (GunAttacks)attackList[index];
            gun.gunManager = gunManagers[index];
            character.Attacks = gun;
            character.GunManager = gunManagers[index];
            isChanging = true;
            FightSceneView.Instance.UpdateGun(index);
        }

        public void CanChangeWeapon()
        {
            isChanging = false;
        }

        /// <summary>
        /// Adds count bullets to the gun's stock, up to its AttackData.MaxBulletNum.
        /// </summary>
        public void AddBullet(int gun, int count)
        {
            GunAttacks gunAttacks = (GunAttacks)attackList[gun];
            gunAttacks.MaxBulletNum = Mathf.Min(gunAttacks.MaxBulletNum + count, gunAttacks.AttackData.MaxBulletNum);
        }
    }
}
