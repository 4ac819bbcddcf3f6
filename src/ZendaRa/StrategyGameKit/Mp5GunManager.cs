/*
 * Pistol variant whose Init runs the pistol lookups and then replaces the gun point and shell case
 * transforms.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Mp5枪支管理器
    /// </summary>
    public class Mp5GunManager : PistolGunManager
    {

        public override void Init()
        {
            base.Init();
			gunPointTransform = transform.FindDeepChild("gunpoint_3_0");
			shellCasePos = transform.FindDeepChild("danke_3_0");
		}
    }

}
