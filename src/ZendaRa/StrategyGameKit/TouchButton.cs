/*
 * Turns pointer presses on a UI button into ButtonState values: a press records DOWN or HELD
 * depending on whether the pointer is inside the background image and moving, and a release
 * records UP. Writing the state also scales the button, 0.8 for DOWN and 1 otherwise.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// 触摸按钮
    /// </summary>
    public class TouchButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, ITouchButton
    {
        public Image bgImage;//按下时的背景图片
        private bool isDown;
        public ButtonState buttonState;
        /// <summary>
        /// 按钮状态
        /// </summary>
        public virtual ButtonState ButtonState
        {
            get
            {
                return this.buttonState;
            }
            set
            {
                buttonState = value;
                if (buttonState == ButtonState.DOWN)
                {
                    Debugx.Log("缩小");
                    transform.localScale = Vector3.one * 0.8f;
                }
                else
                {
                    transform.localScale = Vector3.one;
                }

            }
        }
        /// <summary>
        /// 手指状态
        /// </summary>
        /// <param name="ped"></param>
        protected virtual void UpdateFingerState(PointerEventData ped)
        {
            // State resets to NONE first, so a press outside bgImage leaves the button at NONE
            // with full scale.
            this.ButtonState = ButtonState.NONE;
            if (RectTransformUtility.RectangleContainsScreenPoint(bgImage.rectTransform, ped.position, FightSceneView.Instance.MainCamera))
            {
                // HELD only when the pointer is already moving at press time; a still press gives
                // DOWN.
                if (ped.IsPointerMoving())
                {
                    this.ButtonState = ButtonState.HELD;
                }
                else
                {
                    this.ButtonState = ButtonState.DOWN;
                }
            }
        }

        protected virtual void Released() { }

        public virtual void OnPointerDown(PointerEventData ped)
        {
            this.UpdateFingerState(ped);
        }


        public virtual void OnPointerUp(PointerEventData ped)
        {
            // UP is set wherever the pointer is lifted, which restores full scale.
            this.ButtonState = ButtonState.UP;
        }
    }
}
