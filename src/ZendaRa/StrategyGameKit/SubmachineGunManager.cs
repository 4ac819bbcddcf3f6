/*
 * Submachine gun controller whose Init replaces the base gun point and shell case with named deep
 * children.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// 冲锋枪管理器
    /// </summary>

    public class SubmachineGunManager : GunManager
    {

        // Use this for initialization
        public override void Init()
        {
            base.Init();
            gunPointTransform = transform.FindDeepChild("gunpoint_6");
			shellCasePos = transform.FindDeepChild("danke_6_0");

        }
    }
}
