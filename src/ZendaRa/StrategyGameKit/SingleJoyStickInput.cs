/*
 * Turns touch events and UI buttons into the axes and button states that the character reads
 * through BaseInput. Init must run once FightSceneView exists: it hooks the jump callback and
 * builds weaponButton with one slot per weapon panel object, so WeaponButton is null until then.
 * All the axes come from JoystickInputVector, which this class sets on pointer down and clears on
 * pointer up.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// The player's touch input, on the fight view's joystick. A pointer on the joystick gives
    /// JoystickInputVector, the direction from the joystick's centre to the pointer (zero when
    /// lifted), which walks (horizontal), crouches (down) and aims. The buttons are TouchButtons;
    /// the jump control (TouchButtonNew) calls FightSceneView.jump, which sets JumpButton DOWN until
    /// LateUpdate of the same frame; the weapon panel's buttons set WeaponButton.
    /// </summary>
    public class SingleJoyStickInput : BaseInput, IPointerDownHandler, IPointerUpHandler
    {
        public static SingleJoyStickInput Instance;
        public TouchButton shootButton;
        public TouchButton rollButton;
        public TouchButton bulletTimeButton;
        public TouchButton assassinateButton;
        [HideInInspector]
        public Vector3 JoystickInputVector;
        private ButtonState jumpButton;
        private ButtonState[] weaponButton;

        void Awake()
        {
            Instance = this;
        }

        public void Init()
        {
            JoystickInputVector = Vector3.zero;
            FightSceneView.Instance.jump = OnJump;
            GameObject[] objs = FightSceneView.Instance.objs;
            weaponButton = new ButtonState[objs.Length];
            for (int i = 0; i < objs.Length; i++)
            {
                // Each listener needs its own copy of the index; capturing i itself would leave
                // every click writing slot objs.Length, which is out of range.
                int index = i;
                objs[i].GetComponent<Button>().onClick.AddListener(() => weaponButton[index] = ButtonState.DOWN);
            }
        }

        void OnJump()
        {
            jumpButton = ButtonState.DOWN;
        }

        void LateUpdate()
        {
            // A jump set by OnJump reads DOWN only until this point in its frame and NONE
            // afterwards.
            jumpButton = ButtonState.NONE;
        }

        public void OnPointerDown(PointerEventData ped)
        {
            // The offset from the joystick to the pointer, flattened to the screen plane;
            // normalizing drops how far out the touch is, and a touch right on the centre gives
            // zero.
            Vector3 offset = (Vector3)ped.position - transform.position;
            offset.z = 0;
            JoystickInputVector = offset.normalized;
        }

        public void OnPointerUp(PointerEventData ped)
        {
            JoystickInputVector = Vector3.zero;
        }

        private static int Digital(float value)
        {
            // Only values beyond ±0.5 count as pressed: a touch at 45° gives x = y ≈ 0.707, so
            // both digital axes read 1, while x = 0.5 exactly reads 0.
            return value > 0.5f ? 1 : (value < -0.5f ? -1 : 0);
        }

        public override float HorizontalAxis
        {
            get { return JoystickInputVector.x; }
        }

        public override int HorizontalAxisDigital
        {
            get { return Digital(JoystickInputVector.x); }
        }

        public override float VerticalAxis
        {
            get { return JoystickInputVector.y; }
        }

        public override int VerticalAxisDigital
        {
            get { return Digital(JoystickInputVector.y); }
        }

        public override ButtonState JumpButton
        {
            get { return jumpButton; }
        }

        public override ButtonState ShootButton
        {
            get { return shootButton.ButtonState; }
        }

        public override ButtonState RollingButton
        {
            get { return rollButton.ButtonState; }
        }

        public override ButtonState ActionButton
        {
            get { return assassinateButton.ButtonState; }
        }

        public override ButtonState BulletTimeButton
        {
            get { return bulletTimeButton.ButtonState; }
            set { bulletTimeButton.ButtonState = value; }
        }

        public override ButtonState[] WeaponButton
        {
            get { return weaponButton; }
            set { weaponButton = value; }
        }
    }
}
