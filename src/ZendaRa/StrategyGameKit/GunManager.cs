/*
 * Base weapon controller for a gun-holding character. Init must run first: it finds the gun point
 * and trail by child path, the owning Character on this object or a parent, and the arm root (this
 * object's parent) with its resting local position. Fire plays the muzzle effect, passes a
 * velocity to CreateBullet, kicks the gun root by gunRecoil and schedules FinishAttack, which
 * restores the arm root and tells Attacks the attack has ended.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
	/// <summary>
	/// 枪支管理器
	/// </summary>
	public class GunManager : MonoBehaviour
	{
		[HideInInspector]
        public Transform gunPointTransform;
		[HideInInspector]
        public Transform gunPointTransform2;		
		[HideInInspector]
		public Transform gunTrailTransform;

		protected Character character;
		protected Vector3 armRootBasePosition;
		protected Transform armRootTransform;

        public float bulletDelay;
		public Transform shellCasePos;
		public Transform shellCasePos2;
		public float gunRecoil = 6f;
		// Use this for initialization
		public virtual void Init()
		{
			gunPointTransform = transform.Find("dabi1/xiaobi1/shou/qiang1/qiang0");			
			gunTrailTransform = transform.Find("dabi1/xiaobi1/shou1");
			character = this.GetComponent<Character>();
			if(character == null)
			{
				character = this.GetComponentInParent<Character>();
			}
            armRootTransform = transform.parent;
			armRootBasePosition = armRootTransform.localPosition;		
		}
		public virtual void GenerateShellCase()
		{
			string[] shellCaseNameList = new string[] { "ShellCasePistol", "ShellCaseShot", "ShellCaseSubmachine","ShellCaseBoss"};
			string shellCaseName = shellCaseNameList[0];
			string id = character.Attacks.AttackData.Id;
			// Ids 1001–1004 and 10001–10004 keep the pistol case, 1005/10005 select the shot case
			// and 1006/10006 the submachine case; any other id also gets the pistol case.
			if (id == "1001" || id == "10001")
			{
				shellCaseName = shellCaseNameList[0];
			}
			if (id == "1002" || id == "10002")
			{
				shellCaseName = shellCaseNameList[0];
			}
			if (id == "1003" || id == "10003")
			{
				shellCaseName = shellCaseNameList[0];
			}
			if (id == "1004" || id == "10004")
			{
				shellCaseName = shellCaseNameList[0];
			}
			if (id == "1005" || id == "10005")
			{
				shellCaseName = shellCaseNameList[1];
			}
			if (id == "1006" || id == "10006")
			{
				shellCaseName = shellCaseNameList[2];
			}
			GameObject shellCase = ResourceManager.Instance.GetObjectFromPool("Prefab/ShellCase/" + shellCaseName, true, 20, typeof(Bullet));
			shellCase.transform.position = shellCasePos.position;
			float shellCaseXPowerMin = CustomData.Instance.dataUnion.shellCaseXPowerMin;
			float shellCaseXPowerMax = CustomData.Instance.dataUnion.shellCaseXPowerMax;
			float shellCaseYPowerMin = CustomData.Instance.dataUnion.shellCaseYPowerMin;
			float shellCaseYPowerMax = CustomData.Instance.dataUnion.shellCaseYPowerMax;
			// Random.Range with ints excludes the upper bound, so the vertical force is a multiple
			// of 3 from -30 to 27. It is applied one unit to the right of the case, which also
			// makes it spin.
			shellCase.GetComponent<Rigidbody2D>().AddForceAtPosition(3 * Random.Range(-10, 10) * new Vector3(0, 1, 0), shellCase.transform.position + new Vector3(1, 0, 0));
			// Facing sets the sign of the horizontal push: with a rootPos scale x of -1 and an X
			// range of 50 to 80, the case gets between -80 and -50.
			shellCase.GetComponent<Rigidbody2D>().AddForce(new Vector2(character.rootPos.localScale.x * Random.Range(shellCaseXPowerMin, shellCaseXPowerMax), Random.Range(shellCaseYPowerMin, shellCaseYPowerMax)));
		}
		public virtual void Fire(AttackData attackData)
		{
			// Power comes from the character's current attack data.
			float bulletPower = character.Attacks.AttackData.BulletPower;

			Vector3 dir = gunPointTransform.right;
			// A rootPos scale x of zero or below reverses the direction, mirroring a left-facing
			// character.
			dir = character.rootPos.localScale.x > 0 ? dir : -dir;
            GameObject g = Singleton<ParticleManager>.Instance.PlayEffect("fight/SparkyMuzzleFire", gunPointTransform.position, gunPointTransform,character.FacingDirection);
			g.transform.rotation = gunPointTransform.rotation;
			CreateBullet(dir.normalized * bulletPower);

            // Requires the character's Attacks to be a GunAttacks; otherwise the cast throws.
            Transform t = ((GunAttacks)(character.Attacks)).gunRootTransform1;
			t.rotation = t.rotation * Quaternion.Euler(0f, 0f, gunRecoil * character.rootPos.localScale.x);
			// Invoke looks the method up by name, so renaming FinishAttack breaks this call here
			// and in subclasses.
			Invoke("FinishAttack",0.1f);			
		}

		public void FinishAttack()
		{
			armRootTransform.localPosition = armRootBasePosition;
			character.Attacks.FinishAttack();
		}

		public virtual void CreateBullet(Vector3 shootVector)
		{
			GameObject projectileObject = ResourceManager.Instance.GetObjectFromPool("Prefab/Bullet/" + character.Attacks.AttackData.BulletName, true, 20, typeof(Bullet));
			projectileObject.transform.position = gunPointTransform.position;

			projectileObject.transform.rotation =character.transform.localScale.x > 0 ? gunPointTransform.rotation : Quaternion.Inverse(gunPointTransform.rotation);
			var bullet = projectileObject.GetComponent<Bullet>();
			bullet.Init();
			bullet.character = character;
			bullet.Rigidbody2D.bodyType = RigidbodyType2D.Dynamic;
			// The final velocity is ten times shootVector: BulletPower 2 along (1,0) gives (20,0).
			bullet.Rigidbody2D.velocity = shootVector * 10;
		}
	}
}
