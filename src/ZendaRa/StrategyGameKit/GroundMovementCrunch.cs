using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Crouch and roll from the ground. The roll button rolls once (rolling0, moving while
    /// isAutoRun, which AnimationBridge clears when the roll clip ends); holding the joystick down
    /// crawls (isMyRun: rolling1, looping at least one clip, after which isCanStopCrunch lets it
    /// end when the joystick is let go). Both end standing up (stand_up until isRollToStandEnd).
    /// </summary>
    public class GroundMovementCrunch : Movement
    {
        public float rollSpeed = 5f;
        [HideInInspector]
        public bool isMyRun;
        [HideInInspector]
        public bool isAutoRun;
        [HideInInspector]
        public bool isRollToStandEnd;
        [HideInInspector]
        public bool isCanStopCrunch;
        private bool isStanding;

        public override AnimationState AnimationState
        {
            get
            {
                if (isStanding)
                {
                    return AnimationState.stand_up;
                }
                return isMyRun ? AnimationState.rolling1 : AnimationState.rolling0;
            }
        }

        public override bool WantsControl()
        {
            if (character.CurrentMovement == this)
            {
                return !(isStanding && isRollToStandEnd);
            }
            return character.CurrentMovement is GroundMovement && character.Grounded
                && (character.Input.RollingButton == ButtonState.DOWN || character.Input.VerticalAxisDigital == -1);
        }

        public override void GainingControl()
        {
            isMyRun = character.Input.RollingButton != ButtonState.DOWN;
            isAutoRun = true;
            isCanStopCrunch = false;
            isRollToStandEnd = false;
            isStanding = false;
        }

        public override void DoMove()
        {
            bool rolling = isMyRun ? (character.Input.VerticalAxisDigital == -1 || !isCanStopCrunch) : isAutoRun;
            if (!isStanding && rolling)
            {
                MoveHorizontal(character.LastFacedDirection, rollSpeed);
            }
            else
            {
                character.SetVelocityX(0);
                isStanding = true;
            }
        }
    }
}
