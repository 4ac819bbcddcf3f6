/*
 * Melee variant that does not fire a bullet. Instead it spawns a stationary KnifeBox hit object at
 * the gun point 0.35 seconds after Fire, deactivates it 0.1 seconds later, and ends the attack at
 * 0.6 seconds.
 */
using UnityEngine;
using System.Collections;

namespace ZendaRa.StrategyGameKit
{
	/// <summary>
	/// 匕首枪支管理器
	/// </summary>
	public class KnifeGunManager : GunManager
	{

		public override void Init()
		{
			// base.Init still performs the character and arm root lookups; the two transforms are
			// then replaced by deep child searches.
			base.Init();
			this.gunPointTransform = transform.FindDeepChild("danke_0_0");
			gunTrailTransform = transform.FindDeepChild("qiangkou1_shot");
		}

	    public override void Fire(AttackData attackData)
	    {
	        StartCoroutine(CreateBox());
	        Invoke("FinishAttack", 0.6f);
	    }

	    IEnumerator CreateBox()
	    {
	        yield return new WaitForSeconds(0.2f+0.15f);
	        GameObject projectileObject = ResourceManager.Instance.GetObjectFromPool("Prefab/Bullet/KnifeBox",true, 20,typeof(Bullet));
	        projectileObject.transform.position = gunPointTransform.position;
			
	        Bullet bullet = projectileObject.GetComponent<Bullet>();
	        bullet.Init();
	        bullet.character = character;
	        bullet.Rigidbody2D.bodyType = RigidbodyType2D.Dynamic;
	        bullet.Rigidbody2D.velocity = Vector3.zero;
	        StartCoroutine(EnableKnife(projectileObject));
		}

		public IEnumerator EnableKnife(GameObject obj)
		{
			yield return new WaitForSeconds(0.1f);
			// Unity's null comparison also catches an object that was destroyed during the wait.
			if (obj != null)
			{
				obj.SetActive(false);
			}
		}

	}
}
