using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// The reload: while isChangeBulet the character plays replace_bullet_gun of its weapon;
    /// AnimationBridge calls CanChangeBullet after the clip, which fills the clip.
    /// </summary>
    public class ChangeBulletMovement : Movement
    {
        [HideInInspector]
        public bool isChangeBulet;

        public override AnimationState AnimationState
        {
            get { return AnimationState.replace_bullet_gun0 + character.GetWeaponIndex(); }
        }

        public override bool WantsControl()
        {
            return CanTakeControl && isChangeBulet;
        }

        public override void GainingControl()
        {
            character.SetVelocityX(0);
            if (character.Attacks.AttackData.ChangeBulletAudio != "No")
            {
                AudioManager.Instance.PlayTone(character.Attacks.AttackData.ChangeBulletAudio);
            }
        }

        public void CanChangeBullet()
        {
            ((GunAttacks)character.Attacks).ChangeBullet();
            isChangeBulet = false;
        }
    }
}
