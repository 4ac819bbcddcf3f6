using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Walks at full speed whenever the input's digital horizontal axis is set.
    /// </summary>
    public class GroundMovementDigital : GroundMovement
    {
        /// <summary>
        /// Set when bullets arrive for an empty clip: the reload starts on the ground.
        /// </summary>
        [HideInInspector]
        public bool isWillChangeBullet;

        protected override float InputDirection
        {
            get { return character.Input.HorizontalAxisDigital; }
        }

        public override void DoMove()
        {
            if (isWillChangeBullet)
            {
                GetComponent<ChangeBulletMovement>().isChangeBulet = true;
            }
            base.DoMove();
        }
    }
}
