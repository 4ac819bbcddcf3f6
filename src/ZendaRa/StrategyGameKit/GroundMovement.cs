using System.Globalization;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Walks the character on the ground by its input's horizontal axis, facing the way it walks.
    /// Opponents walk at their MonsterData row's MoveSpeed. A character that cannot fall counts as
    /// always on the ground.
    /// </summary>
    public class GroundMovement : Movement
    {
        public float speed = 3f;
        public AnimationState walkState = AnimationState.walk0;
        public AnimationState idleState = AnimationState.idle0;

        public override Movement Init(Character character)
        {
            base.Init(character);
            if (character.MonsterInfo != null)
            {
                speed = float.Parse(character.MonsterInfo.MoveSpeed, CultureInfo.InvariantCulture);
            }
            return this;
        }

        protected virtual float InputDirection
        {
            get { return character.Input.HorizontalAxis; }
        }

        public override AnimationState AnimationState
        {
            get { return character.Velocity.x != 0 ? walkState : idleState; }
        }

        public override bool WantsControl()
        {
            return CanTakeControl && (character.Grounded || !character.characterCanFall);
        }

        public override void DoMove()
        {
            MoveHorizontal(InputDirection, speed);
        }
    }
}
