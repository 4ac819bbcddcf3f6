using System;
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    public interface IMob
    {
        /// <summary>
        /// This is ZendaRa.StrategyGameKit.AnimationState, not Spine's, because the enclosing
        /// namespace takes precedence over the using directive.
        /// </summary>
        AnimationState AnimationState { get; }
        /// <summary>
        /// 精灵的朝向，1 代表向右，-1 代表左
        /// </summary>
        int FacingDirection { get; }

        /// <summary>
        /// 最后朝向
        /// </summary>
        int LastFacedDirection { get; }

        Vector2 Velocity { get; }
        Vector2 PreviousVelocity { get; }
        bool Grounded { get; }
        void SetVelocityX(float x);
        void SetVelocityY(float y);
        void Translate(float x, float y, bool applyYTransformsInWorldSpace);

        event EventHandler<AnimationEventArgs> ChangeAnimationState;

    }
}
