/*
 * Defines the default input source: every axis reads zero, every button reads ButtonState.NONE,
 * GetButtonDown returns false and the weapon array is null. Subclasses override only the members
 * they drive, so anything left alone reports no input.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    public class BaseInput : MonoBehaviour
    {
        public virtual float HorizontalAxis
        {
            get
            {
                return 0f;
            }
        }

        /// <summary>
        /// Digital variants are whole-number axis values; the base reports 0, meaning no direction.
        /// </summary>
        public virtual int HorizontalAxisDigital
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// State variants describe the axis as a button; NONE means untouched.
        /// </summary>
        public virtual ButtonState HorizontalAxisState
        {
            get
            {
                return ButtonState.NONE;
            }
        }

        public virtual float VerticalAxis
        {
            get
            {
                return 0f;
            }
        }

        public virtual int VerticalAxisDigital
        {
            get
            {
                return 0;
            }
        }

        public virtual ButtonState VerticalAxisState
        {
            get
            {
                return ButtonState.NONE;
            }
        }

        public virtual ButtonState JumpButton
        {
            get
            {
                return ButtonState.NONE;
            }
        }

        public virtual ButtonState RunButton
        {
            get
            {
                return ButtonState.NONE;
            }
        }

        public virtual ButtonState ActionButton
        {
            get
            {
                return ButtonState.NONE;
            }
        }

        public virtual ButtonState RollingButton
        {
            get
            {
                return ButtonState.NONE;
            }
        }

        public virtual ButtonState ShootButton
        {
            get
            {
                return ButtonState.NONE;
            }
        }

        /// <summary>
        /// Returns null rather than an empty array, so callers must check for null before indexing.
        /// </summary>
        public virtual ButtonState[] WeaponButton
        {
            get
            {
                return null;
            }
            // Assignments are discarded; a subclass must override the setter to keep a value.
            set
            {
            }
        }

        public virtual ButtonState BulletTimeButton
        {
            get
            {
                // The setter ignores the value.
                return ButtonState.NONE;
            }
            set
            {
            }
        }

        /// <summary>
        /// Indexed button queries; the base answers NONE and false for any index, including
        /// out-of-range ones.
        /// </summary>
        public virtual ButtonState GetActionButtonState(int index)
        {
            return ButtonState.NONE;
        }

        public virtual bool GetButtonDown(int index)
        {
            return false;
        }
    }
}
