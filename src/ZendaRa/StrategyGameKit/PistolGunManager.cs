/*
 * Handgun controller that, after the base setup, takes its gun point and shell case from named
 * deep children.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// 手枪枪支管理器
    /// </summary>
    public class PistolGunManager : GunManager
{

        public override void Init()
        {
            base.Init();
			gunPointTransform = transform.FindDeepChild("gunpoint_1_0");
			shellCasePos = transform.FindDeepChild("danke_1_0");
		}
}

}
