using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// One thing a character can do. Each frame Character.TransitionMovementControl asks the
    /// movements in component order whether they WantsControl; the first that does takes over
    /// from the active one, unless that one holds on (ForceMaintainControl) or refuses by
    /// returning true from LosingControl. The active movement's DoMove runs every frame and its
    /// AnimationState is shown. So a movement that asks for control often (ground) goes last.
    /// </summary>
    public class Movement : MonoBehaviour
    {
        protected Character character;

        public virtual Movement Init(Character character)
        {
            this.character = character;
            return this;
        }

        public virtual AnimationState AnimationState
        {
            get { return AnimationState.NONE; }
        }

        public virtual int AnimationPriority
        {
            get { return 0; }
        }

        public virtual int FacingDirection
        {
            get { return character.LastFacedDirection; }
        }

        /// <summary>
        /// Whether a grounded character is pulled down onto the ground while this is active.
        /// </summary>
        public virtual bool ShouldSnapToGround
        {
            get { return true; }
        }

        public virtual bool WantsControl()
        {
            return false;
        }

        public virtual bool ForceMaintainControl()
        {
            return false;
        }

        /// <summary>
        /// Returns true to keep control from the movement that wants it.
        /// </summary>
        public virtual bool LosingControl()
        {
            return false;
        }

        public virtual void GainingControl()
        {
        }

        public virtual void DoMove()
        {
        }

        /// <summary>
        /// The character's root turns itself (PhysicsDirectionFacer), so there is nothing to flip.
        /// </summary>
        public virtual void SwitchDirection()
        {
        }

        /// <summary>
        /// Nothing asks for control before the character has its first movement, so that one is
        /// the ground or air movement of the fallback, which also sets the character's State.
        /// </summary>
        protected bool CanTakeControl
        {
            get { return character.CurrentMovement != null; }
        }

        /// <summary>
        /// Turns the character to the given direction and moves it that way at speed units per
        /// second, unless a wall (sideLayerMask) lies within sideWidth ahead of WalkHead or WalkBody.
        /// </summary>
        protected void MoveHorizontal(float direction, float speed)
        {
            int sign = direction > 0 ? 1 : (direction < 0 ? -1 : 0);
            if (sign != 0 && sign != character.LastFacedDirection)
            {
                character.SwitchDirection();
            }
            if (sign != 0 && (IsBlocked(character.walkHead, sign, character.walkHeadHits) || IsBlocked(character.walkBody, sign, character.walkBodyHits)))
            {
                direction = 0;
            }
            character.SetVelocityX(direction * speed);
            character.transform.position += new Vector3(character.Velocity.x * TimeManager.FrameTime, 0, 0);
        }

        private bool IsBlocked(Transform from, int sign, RaycastHit2D[] hits)
        {
            return from != null && Physics2D.RaycastNonAlloc(from.position, Vector2.right * sign, hits, character.sideWidth, character.sideLayerMask) > 0;
        }
    }
}
