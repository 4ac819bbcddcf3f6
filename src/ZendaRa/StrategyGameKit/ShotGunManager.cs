/*
 * Shotgun controller that fires a spread of pellets per shot. Fire runs the base sequence, whose
 * CreateBullet call is redirected here, and then kicks a second gun root with the same recoil.
 * Each pellet spawns after its own random delay between zero and bulletDelay, fanned out around
 * the aim by BulletAngle.
 */
using UnityEngine;
using System.Collections;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// 霰弹枪支管理器
    /// </summary>
    public class ShotGunManager : GunManager
    {

        public override void Init()
        {
            base.Init();
            gunPointTransform = transform.FindDeepChild("gunpoint_5");
            gunTrailTransform = transform.FindDeepChild("qiangkou1_shot");
            shellCasePos = transform.FindDeepChild("danke_5_0");
        }

        public override void Fire(AttackData attackData)
        {
			base.Fire (attackData);
			Transform t = ((GunAttacks)character.Attacks).gunRootTransform2;
			t.rotation = t.rotation * Quaternion.Euler(0f, 0f, gunRecoil * character.rootPos.localScale.x);
		}

		public override void CreateBullet(Vector3 shootVector)
		{
			StartCoroutine(DelayCreateStart(shootVector));
		}

		private IEnumerator DelayCreateStart(Vector3 shootVector)
		{
			// Starts BulletNumPerTime pellet coroutines at once; each coroutine handles its own
			// delay.
			AttackData attData = character.Attacks.AttackData;
			for (int i = 0; i < attData.BulletNumPerTime; i++)
			{
				StartCoroutine(DelayCreateBullet(shootVector,i));
			}
			yield return null;
		}

		private IEnumerator DelayCreateBullet(Vector3 shootVector,int i)
        {
			yield return new WaitForSeconds(Random.Range(0,bulletDelay));
            AttackData attData = character.Attacks.AttackData;
            GameObject projectileObject = ResourceManager.Instance.GetObjectFromPool("Prefab/Bullet/" + attData.BulletName, true, 20, typeof(Bullet));
            projectileObject.transform.position = gunPointTransform.position;
			float dir = character.rootPos.localScale.x;
			projectileObject.transform.rotation = dir > 0 ? gunPointTransform.rotation : Quaternion.Inverse(gunPointTransform.rotation);
			// Pellets fan out by index: with 4 pellets, BulletAngle 10 and dir 1, the base angles
			// are -20, -10, 0 and 10, each jittered by up to 2 degrees. A negative dir mirrors the
			// fan.
			float rotateAngle = (i - attData.BulletNumPerTime / 2) * dir * attData.BulletAngle
				+ Random.Range(-attData.BulletAngle * 0.2f, attData.BulletAngle * 0.2f);
			projectileObject.transform.rotation *= Quaternion.Euler(0f, 0f, rotateAngle);
			Bullet bullet = projectileObject.GetComponent<Bullet>();
            bullet.Init();
            bullet.character = character;
            bullet.Rigidbody2D.bodyType = RigidbodyType2D.Dynamic;
			// shootVector was fixed at fire time, while the position and rotation are read when
			// the pellet spawns.
			bullet.Rigidbody2D.velocity = Quaternion.Euler(0f,0f, rotateAngle) * shootVector * 10;
			

		}
    }
}
