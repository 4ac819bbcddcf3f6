/*
 * Reuses the alternating dual-gun firing unchanged but looks up the third and fourth muzzle and
 * casing points after the base setup has run.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    public class TwoMp5GunManager : SunchaGunManager
    {
        public override void Init()
        {
            base.Init();
            gunPointTransform = transform.FindDeepChild("gunpoint_3_0");
            gunPointTransform2 = transform.FindDeepChild("gunpoint_4_1");

            shellCasePos = transform.FindDeepChild("danke_3_0");
            shellCasePos2 = transform.FindDeepChild("danke_4_1");
        }



    }
}
