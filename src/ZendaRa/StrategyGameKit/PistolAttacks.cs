/*
 * Pistol aiming on top of GunAttacks: Init records the arm's rotation, and the rotation controller
 * turns the arm toward the stick with an extra adjustAngle1 offset, then eases it back when the
 * stick is released.
 */
using UnityEngine;
using Spine.Unity;
using Spine;
using UnityEngine.UI;
using ZendaRa.StrategyGameKit;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// 手枪攻击，枪口随摇杆方向旋转，松开摇杆时转回默认态
    /// </summary>

    public class PistolAttacks : GunAttacks
    {
        public PistolAttacks() { }
        public override Movement Init(Character character)
        {
            Movement temp = base.Init(character);
            gunRootTransform1 = transform.FindDeepChild("dabi1");
            gunRootTransform2 = transform.FindDeepChild("dabi2");
            // This first stored rotation is what the arm eases toward until the stick is used.
            currGunRoot1 = gunRootTransform1.rotation;
            return temp;
        }

        //根据武器不同重写该方法
        protected override void OnRotateController()
        {
            Vector3 normalizedDirection = baseInput.JoystickInputVector;
            if (normalizedDirection.magnitude > 0)
            {
                if (character.LastFacedDirection == 1)
                {
                    // The cone includes its edge, and adjustAngle1 is added facing right and
                    // subtracted facing left so the offset mirrors.
                    if (Vector3.Angle(Vector3.right, normalizedDirection) <= maxRotateDegree)
                    {
                        gunRootTransform1.rotation = baseRotation1Right * Quaternion.FromToRotation(Vector3.right, normalizedDirection)* Quaternion.Euler(0, 0, adjustAngle1);
                    }

                }
                else if (character.LastFacedDirection == -1)
                {
                    if (Vector3.Angle(Vector3.left, normalizedDirection) <= maxRotateDegree)
                    {
						gunRootTransform1.rotation = baseRotation1Left * Quaternion.FromToRotation(Vector3.left, normalizedDirection) * Quaternion.Euler(0, 0, -adjustAngle1);
                    }

                }
                // The last aimed rotation is stored, and with the stick released the arm lerps
                // toward it by Time.deltaTime * 2 each frame, about 1/30 of the gap at 60 fps.
                currGunRoot1 = (gunRootTransform1.rotation);
            }
            else
            {
                //恢复...     转回默认态
                gunRootTransform1.rotation = Quaternion.Lerp(gunRootTransform1.rotation, currGunRoot1, Time.deltaTime * 2);
            }
        }


    }
}
