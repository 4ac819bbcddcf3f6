namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Falling: a character that can fall takes this when it leaves the ground other than by a
    /// jump, and steers with the input's digital horizontal axis.
    /// </summary>
    public class AirMovement : Movement
    {
        public float airSpeed = 3f;

        public override AnimationState AnimationState
        {
            get { return AnimationState.jump1; }
        }

        public override bool WantsControl()
        {
            return CanTakeControl && character.characterCanFall && !character.Grounded && !(character.CurrentMovement is AirMovementJump);
        }

        public override void DoMove()
        {
            MoveHorizontal(character.Input.HorizontalAxisDigital, airSpeed);
        }
    }
}
