/*
 * Drives a two-handed gun that alternates hands: each Fire call uses one muzzle, spawns a pooled
 * bullet from it, kicks that hand's gun root by the recoil angle and flips the hand flag. The
 * isLeftGun flag is state shared by Fire, CreateBullet and GenerateShellCase, so each picks the
 * muzzle or casing point of whichever hand is current when it runs. Init must run first so those
 * transforms are found.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// 双枪通用
    /// </summary>
    public class SunchaGunManager : GunManager
    {
        private bool isLeftGun;//左右手轮流开枪

        public override void Init()
        {
            base.Init();
            // Base setup runs first, then the muzzle and casing points are replaced with the
            // hand-specific children; subclasses repeat this with other names.
            gunPointTransform = transform.FindDeepChild("gunpoint_1_0");
            gunPointTransform2 = transform.FindDeepChild("gunpoint_2_1");
            shellCasePos = transform.FindDeepChild("danke_1_0");
            shellCasePos2 = transform.FindDeepChild("danke_2_1");
        }

        public override void Fire(AttackData attackData)
        {
            float BulletPower = character.Attacks.AttackData.BulletPower;
            Vector3 v3right = gunPointTransform.right;
            // The shot direction comes from the first muzzle's right axis and is negated when the
            // character root is mirrored, so a negative x scale fires leftward.
            v3right = character.rootPos.localScale.x > 0 ? v3right : -v3right;
            Transform gunPointTransformTemp = isLeftGun ? gunPointTransform2 : gunPointTransform;
            var e = Singleton<ParticleManager>.Instance.PlayEffect("fight/SparkyMuzzleFire", gunPointTransformTemp.position, gunPointTransformTemp, character.FacingDirection, false);
            e.transform.rotation = gunPointTransformTemp.rotation;
            // CreateBullet runs before the flag flips, so the bullet leaves the same muzzle that
            // showed the flash.
            CreateBullet(v3right.normalized * BulletPower);
            GunAttacks gunAttacks = (GunAttacks)character.Attacks;

            // Recoil rotates about z by gunRecoil times the facing scale, so a mirrored character
            // kicks the other way; for example gunRecoil 5 with scale -1 gives -5 degrees.
            Quaternion rotation = Quaternion.Euler(0, 0, gunRecoil * character.rootPos.localScale.x);
            if (isLeftGun)
            {
                gunAttacks.gunRootTransform2.rotation *= rotation;
            }
            else
            {
                gunAttacks.gunRootTransform1.rotation *= rotation;
            }


            isLeftGun = !isLeftGun;
            // FinishAttack is scheduled by name through Unity's Invoke, 0.1 seconds later.
            Invoke("FinishAttack", 0.1f);
        }

        public override void GenerateShellCase()
        {
            string[] shellCaseNameList = new string[]
            {
                "ShellCasePistol",
                "ShellCaseShot",
                "ShellCaseSubmachine",
                "ShellCaseBoss"
            };

            string shellCaseBulletName = shellCaseNameList[0];

            string attId = character.Attacks.AttackData.Id;
            // Ids 1005/10005 pick the shotgun casing and 1006/10006 the submachine casing; every
            // other id keeps the pistol casing.
            if (attId == "1001" || attId == "10001")
            {
                shellCaseBulletName = shellCaseNameList[0];
            }
            if (attId == "1002" || attId == "10002")
            {
                shellCaseBulletName = shellCaseNameList[0];
            }
            if (attId == "1003" || attId == "10003")
            {
                shellCaseBulletName = shellCaseNameList[0];
            }
            if (attId == "1004" || attId == "10004")
            {
                shellCaseBulletName = shellCaseNameList[0];
            }
            if (attId == "1005" || attId == "10005")
            {
                shellCaseBulletName = shellCaseNameList[1];
            }
            if (attId == "1006" || attId == "10006")
            {
                shellCaseBulletName = shellCaseNameList[2];
            }


            GameObject shellCase = ResourceManager.Instance.GetObjectFromPool("Prefab/ShellCase/" + shellCaseBulletName, true, 20, typeof(Bullet), false);
            shellCase.transform.position = isLeftGun ? shellCasePos2.position : shellCasePos.position;
            float xMin = CustomData.Instance.dataUnion.shellCaseXPowerMin;
            float xMax = CustomData.Instance.dataUnion.shellCaseXPowerMax;
            float yMin = CustomData.Instance.dataUnion.shellCaseYPowerMin;
            float yMax = CustomData.Instance.dataUnion.shellCaseYPowerMax;
            // The integer Random.Range excludes its maximum, so the vertical force is a multiple
            // of 3 from -30 to 27, applied one unit right of the casing to spin it.
            shellCase.GetComponent<Rigidbody2D>().AddForceAtPosition(3 * Random.Range(-10, 10) * new Vector3(0f, 1f, 0f), shellCase.transform.position + new Vector3(1f, 0f, 0f));
            // Horizontal throw takes its sign from the root's x scale; both components are drawn
            // from the configured min and max ranges.
            shellCase.GetComponent<Rigidbody2D>().AddForce(new Vector2(character.rootPos.localScale.x * Random.Range(xMin, xMax), Random.Range(yMin, yMax)));
        }

        public override void CreateBullet(Vector3 shootVector)
        {
            GameObject projectileObject = ResourceManager.Instance.GetObjectFromPool("Prefab/Bullet/" + character.Attacks.AttackData.BulletName, true, 20, typeof(Bullet), false);
            Transform gunTransform = isLeftGun ? gunPointTransform2 : gunPointTransform;
            projectileObject.transform.position = gunTransform.position;
            projectileObject.transform.rotation = character.rootPos.localPosition.x > 0.0 ? gunTransform.rotation : Quaternion.Inverse(gunTransform.rotation);
            Bullet bullet = projectileObject.GetComponent<Bullet>();
            bullet.Init();
            bullet.character = character;
            bullet.Rigidbody2D.bodyType = RigidbodyType2D.Dynamic;
            // Speed is the incoming vector times 10; with BulletPower 2 from Fire the bullet moves
            // at 20 units per second.
            bullet.Rigidbody2D.velocity = shootVector * 10f;
        }
    }
}
