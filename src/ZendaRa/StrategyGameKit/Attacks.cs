/*
 * Base attack movement: it holds attack entries with one cooldown timer each, lets WantsAttack
 * pick a ready one, and hands it to DoAttack, which subclasses override. Init builds a single
 * entry from the AttackData that InitAttack fills in. FinishAttack or FinishAttack2 restarts that
 * entry's cooldown and tells the character the attack is over. The coroutines spawn damage boxes,
 * effects and projectiles from configured ids.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;

namespace ZendaRa.StrategyGameKit{
	public class Attacks : Movement {
		public const float MaxXGap = 1;
		public const float MaxScreenBoundGap = 0.2f;
		public const float ForceFractor = 5f;
		protected int basicAtttackIndex;
		public List<AttackData> attacks;
		protected int currentAttack;
		protected float[] cooldownTimers;
		public float[] CooldownTimers{
			get{ return cooldownTimers;}
		}
		protected float[] coolDownTimes;
		public float[] CoolDownTimes{
			get{ return coolDownTimes;}
		}
		private AttackData attackData;
		protected float force;
		protected Vector3 shootVector;

        public override AnimationState AnimationState {
			get {
				return AnimationState.NONE;
			}
		}
		/// <summary>
		/// Null while no attack is selected, that is before WantsAttack picks one and after
		/// FinishAttack resets the index.
		/// </summary>
		public virtual AttackData CurrentAttackData {
			get {
				if (currentAttack != -1) {
					return attacks [currentAttack];
				}
				return null;
			}
		}
		public AttackData AttackData {
			get {
				return attackData;
			}
			set {
				attackData = value;
			}
		}

		public override Movement Init(Character character) {
			base.Init (character);
			currentAttack = -1;
			attacks = new List<AttackData>();
			attackData = new AttackData ();
			InitAttack ();
            // The arrays are sized after this Add, so index i means the same attack in attacks,
            // cooldownTimers and coolDownTimes; timers start at 0, so the attack is ready at once.
            attacks.Add(attackData);
			cooldownTimers = new float[attacks.Count];
			coolDownTimes = new float[attacks.Count];
			for (var i = 0; i < coolDownTimes.Length; ++i) {
				coolDownTimes [i] = attacks [i].Cd;
				cooldownTimers [i] = 0.0f;
			}
			currentAttack = -1;
			return this;
		}
		public virtual void InitAttack(){
			// Subclasses override this to assign their own AttackData before Init adds it to the
			// list.
			attackData.Cd = 0.1f;
		}

		void Update() {
			if (cooldownTimers != null) {
				for (var i = 0; i < cooldownTimers.Length; ++i) {
					// Timers stop at or just below zero; a 0.1 s cooldown at 60 fps clears after
					// about six frames.
					if (cooldownTimers [i] > 0) {
						cooldownTimers [i] -= Time.deltaTime;
					}
				}
			}
		}

		public virtual bool WantsAttack() {
			if (!enabled) {
				return false;
			}
            for (int i = 0; i < attacks.Count; i++)
            {
                // The first ready attack wins, and its index is kept for FinishAttack.
                if (cooldownTimers[i] <= 0)
                {
                    currentAttack = i;
                    return true;
                }
            }
            return false;
		}
        public virtual void Attack()
        {
            // Cancels any launch coroutine or pending FinishAttack2 still running on this
            // component before the new attack starts.
            StopAllCoroutines();
            DoAttack(attackData);
        }

        //attack结尾处的方法
        public virtual void FinishAttack(){
			// With no attack selected no timer changes, but the character is still notified.
			if (cooldownTimers != null && currentAttack != -1) {
				cooldownTimers [currentAttack] = coolDownTimes [currentAttack];
			}
			currentAttack = -1;
			character.FinishedAttack ();
		}
        public virtual IEnumerator FinishAttack2()
        {
            yield return new WaitForSeconds(0.1f);
            if (cooldownTimers != null && currentAttack != -1)
            {
                cooldownTimers[currentAttack] = coolDownTimes[currentAttack];
            }
            currentAttack = -1;
            character.FinishedAttack();
        }

        #region common
        //传的是要转化的屏幕坐标
        protected Vector3 ScreenToWorld(Vector3 tAxis)
        {
            // Any incoming z is replaced by the camera distance, so the point lands at that depth
            // in front of the camera.
            tAxis.z = CameraMove.Instance.CameraDistance;
            return CameraMove.Instance.MainCamera.ScreenToWorldPoint(tAxis);
        }
        #endregion

        protected virtual void DoAttack(AttackData attackData){
		}
		protected virtual IEnumerator LauchDamageBox(string[] segmentArray){
			// Waits add up because each comes before its own box: ids with delays 0.2 and 0.3
			// spawn at 0.2 s and 0.5 s. Each id must be a key of damageBoxDataDictionary or the
			// lookup throws.
			for (int i = 0; i < segmentArray.Length; i++) {
				string damageBoxId = segmentArray [i];
				var damageBoxData = StrategyGameData.Instance.attackDataConfig.damageBoxDataDictionary [damageBoxId];
				if (damageBoxData.delayTime > 0) {
					yield return new WaitForSeconds (damageBoxData.delayTime);
				}
				if (damageBoxData.parentShift > 0) {
					character.PushCharacter (damageBoxData.parentShift, damageBoxData.parentShiftTime, character.LastFacedDirection);
				}
				DamageBox.CreateDamageBox (damageBoxData, character, character.RightSidesPosition, character.LastFacedDirection, Vector3.zero);
			}
		}
		protected virtual IEnumerator PlayDamageBoxParticle(string[] segmentArray){
			for (int i = 0; i < segmentArray.Length; i++) {
				string damageBoxId = segmentArray [i];
				var damageBoxData = StrategyGameData.Instance.attackDataConfig.damageBoxDataDictionary [damageBoxId];
				if (damageBoxData.effectDelayTime > 0) {
					yield return new WaitForSeconds (damageBoxData.effectDelayTime);
				}
				ParticleManager.Instance.PlayEffect (damageBoxData.effectId, character.RightSidesPosition, character.transform, character.LastFacedDirection);
			}
		}
		protected virtual IEnumerator LauchProjectile(string[] segmentArray){
			for (int i = 0; i < segmentArray.Length; i++) {
				string projectileId = segmentArray [i];
				var projectileData = StrategyGameData.Instance.attackDataConfig.projectileDataDictionary [projectileId];
				if (projectileData.delayTime > 0) {
					yield return new WaitForSeconds (projectileData.delayTime);
				}
				if (projectileData.parentShift > 0) {
					character.PushCharacter (projectileData.parentShift, projectileData.parentShiftTime, character.LastFacedDirection);
				}
				ParticleManager.Instance.PlayEffect (projectileData.launchEffectId, character.RightSidesPosition , character.transform, character.LastFacedDirection);
                // Unlike damage boxes, projectiles start at this component's position and travel
                // along shootVector.
                Projectile.CreateProjectile(projectileData, character, this.transform.position, shootVector, character.LastFacedDirection);
			}
		}
	}
}
