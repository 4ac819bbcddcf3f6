using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// The jump, started on the ground by the input's JumpButton. For jumpStayTime the jump lifts
    /// the character at jumpSpeed itself (Character.ApplyGravity waits for isJumpStayFinish);
    /// then it flies on with that upward speed under gravity until it lands.
    /// </summary>
    public class AirMovementJump : AirMovement
    {
        public float jumpSpeed = 8f;
        public float jumpStayTime = 0.15f;
        [HideInInspector]
        public bool isJumpStayFinish;
        private float stayTimer;

        public override AnimationState AnimationState
        {
            get { return AnimationState.jump0; }
        }

        public override bool ShouldSnapToGround
        {
            get { return false; }
        }

        public override bool WantsControl()
        {
            if (character.CurrentMovement == this)
            {
                return !(isJumpStayFinish && character.Grounded && character.Velocity.y <= 0);
            }
            return character.CurrentMovement is GroundMovement && character.Grounded && character.Input.JumpButton == ButtonState.DOWN;
        }

        public override void GainingControl()
        {
            isJumpStayFinish = false;
            stayTimer = 0;
            character.SetVelocityY(jumpSpeed);
        }

        public override void DoMove()
        {
            base.DoMove();
            if (!isJumpStayFinish)
            {
                character.Translate(0, jumpSpeed * TimeManager.FrameTime, true);
                stayTimer += TimeManager.FrameTime;
                isJumpStayFinish = stayTimer >= jumpStayTime;
            }
        }
    }
}
