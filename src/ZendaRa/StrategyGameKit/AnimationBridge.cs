/*
 * Keeps up to three Spine skeletons in step with a Character's animation state: a main body
 * skeleton, one for movement and one for shooting. Start subscribes AnimationStateChanged to the
 * Character's ChangeAnimationState event and HandleAnimationEvent to Spine events, then registers
 * itself on the Character. Each state change picks clip names and loop flags for each skeleton,
 * and switches bone control between the animation and scripts for rolls and takedowns. It also
 * starts coroutines that wait for the main track's clip duration before updating movement, weapon
 * and takedown flags on other components.
 */
using System;
using System.Collections;
using UnityEngine;
using Spine.Unity;
using Spine;

namespace ZendaRa.StrategyGameKit{
	public class AnimationBridge : MonoBehaviour {
		public SkeletonAnimation skeletonAnimation;     //玩家本体动画
		public SkeletonAnimation skeletonAnimation2;    //移动角色动画
		public SkeletonAnimation skeletonAnimation3;    //射击角色动画

		protected Character character;

		/// <summary>
		/// Fraction of the roll clip skipped when a roll starts without isMyRun; e.g. 0.25 starts a
		/// 1 s roll at 0.25 s and ends it after 0.75 s.
		/// </summary>
		public float rollRatio;
		
		private  void Start()
		{
			// The Character may sit on this object or on a parent; Start throws a null reference
			// if neither has one.
			character = GetComponent<Character>();
            if(character == null)
            {
                character = GetComponentInParent<Character>();
            }
			character.ChangeAnimationState += AnimationStateChanged;
			
			if(skeletonAnimation == null)
			{
				// Only the main skeleton falls back to a component on this object;
				// skeletonAnimation2 and skeletonAnimation3 must be assigned in the inspector,
				// since most states write to them.
				skeletonAnimation = GetComponent<SkeletonAnimation>();
			}
		
			// Spine events on the main skeleton drive takedown movement; the handler is removed in
			// OnDisable and added again in OnEnable.
			skeletonAnimation.state.Event += HandleAnimationEvent;
			character.AnimationBridge = this;
		}

		/// <summary>
		/// Forwards takedown events from the main skeleton. A Spine event whose name contains "ass"
		/// and also "ground" or "jump" is passed by name to AssassinateMovement.Move with true, if
		/// the Character has that component. Player and AI characters take the same path.
		/// </summary>
		void HandleAnimationEvent(TrackEntry trackEntry, Spine.Event e)
		{
			var data = e.Data;
			var eventName = data.name;

			if(character.ai == null)
			{
				if(eventName != null && eventName != String.Empty && eventName.Contains("ass"))
				{
					if(eventName.Contains("ground") || eventName.Contains("jump"))
					{
						var assassinateMovement = character.GetComponent<AssassinateMovement>();
						if(assassinateMovement != null)
							assassinateMovement.Move(eventName,true);
					}
				}
			}
			else
			{
				if(eventName != null && eventName != String.Empty && eventName.Contains("ass"))
				{
					if(eventName.Contains("ground") || eventName.Contains("jump"))
					{
						var assassinateMovement = character.GetComponent<AssassinateMovement>();
						if(assassinateMovement != null)
							assassinateMovement.Move(eventName,true);
					}
				}
			}
		}
		void OnEnable()
		{
			// Only after Start, which adds it the first time.
			if(character != null)
				skeletonAnimation.state.Event += HandleAnimationEvent;
		}
		void OnDisable()
		{
			skeletonAnimation.state.Event -= HandleAnimationEvent;
			
		}
		
		/// <summary>
		/// Only the state-change subscription is undone here; the Spine event handler is removed by
		/// OnDisable.
		/// </summary>
		void OnDestroy()
		{
			if(character != null)
				character.ChangeAnimationState -= AnimationStateChanged;
		}

		
		/// <summary>
		/// Runs on every ChangeAnimationState event and makes three passes over the same state. The
		/// first chooses clips by state name, the second (player only) times takedown blood
		/// effects, and the third handles weapon, death, walk_empty and knife states by enum value.
		/// Many states pass through more than one switch: e.g. attackgun2 first gets its name on
		/// the main skeleton in the default branch, then has all three skeletons looping.
		/// </summary>
		protected void AnimationStateChanged(object sender, AnimationEventArgs args)
		{
			// The enum name doubles as the Spine animation name, so the skeleton data must contain
			// clips with these exact names.
			string animationName =  args.State.ToString();

			switch (animationName) {
			case "walk0":
			case "idle0": 
				skeletonAnimation.loop = false;
                // Main and shooting skeletons show the current weapon's aim pose instead of
                // walking or idling, e.g. WeaponIndex 2 gives "attackgun2"; only the movement
                // skeleton plays walk0 or idle0.
                ChangeGunMovement changeGun = GetComponent<ChangeGunMovement>();
                if (changeGun != null)
                {
                    skeletonAnimation.AnimationName = "attackgun" + changeGun.WeaponIndex;
                    skeletonAnimation3.loop = true;
                    skeletonAnimation3.AnimationName = "attackgun" + changeGun.WeaponIndex;
                }
				skeletonAnimation2.loop = true;
				skeletonAnimation2.AnimationName = animationName;
				break;
			case "jump0":
				skeletonAnimation2.loop = false;
				skeletonAnimation2.AnimationName = animationName;
				break;
			case "rolling0":
			case "rolling1":
				// In Follow mode the gun roots, head and body track the roll clip's bones; EndRoll
				// puts them back in Override so scripts can aim them again.
				GunAttacks gunAttacks = (GunAttacks)character.Attacks;
				if(gunAttacks != null)
				{
					gunAttacks.gunRootTransform1.GetComponent<SkeletonUtilityBone>().mode = SkeletonUtilityBone.Mode.Follow;
					gunAttacks.gunRootTransform2.GetComponent<SkeletonUtilityBone>().mode = SkeletonUtilityBone.Mode.Follow;
					character.Head.GetComponent<SkeletonUtilityBone>().mode = SkeletonUtilityBone.Mode.Follow;
					character.Body.GetComponent<SkeletonUtilityBone>().mode = SkeletonUtilityBone.Mode.Follow;
				}

				// Rolling states need a GroundMovementCrunch on the Character. With isMyRun the
				// roll loops from its start on all three skeletons and ends after one full clip;
				// otherwise it plays once, starting rollRatio into the clip.
				if(character.GetComponent<GroundMovementCrunch>().isMyRun){
					skeletonAnimation.loop = true;
					skeletonAnimation.AnimationName = animationName;
					
					skeletonAnimation2.loop = true;
					skeletonAnimation2.AnimationName = animationName;
					
					skeletonAnimation3.loop = true;
					skeletonAnimation3.AnimationName = animationName;
					
					// Setting AnimationName replaced track 0, so GetCurrent(0) is the roll just
					// set; the main skeleton's duration and start point are used for all three.
					float time =skeletonAnimation.state.GetCurrent(0).animation.duration;
					skeletonAnimation.state.GetCurrent(0).AnimationStart = 0;
					skeletonAnimation2.state.GetCurrent(0).AnimationStart = 0;
					skeletonAnimation3.state.GetCurrent(0).AnimationStart = 0;
					StartCoroutine(EndRoll(time));
				}
				else{
					skeletonAnimation.loop = false;
					skeletonAnimation.AnimationName = animationName;
					skeletonAnimation2.loop = false;
					skeletonAnimation2.AnimationName = animationName;
					skeletonAnimation3.loop = false;
					skeletonAnimation3.AnimationName = animationName;
					
					float time =skeletonAnimation.state.GetCurrent(0).animation.duration;
					skeletonAnimation.state.GetCurrent(0).AnimationStart = rollRatio*time;
					skeletonAnimation2.state.GetCurrent(0).AnimationStart = rollRatio*time;
					skeletonAnimation3.state.GetCurrent(0).AnimationStart = rollRatio*time;
					skeletonAnimation.Update(Time.deltaTime);
					skeletonAnimation2.Update(Time.deltaTime);
					skeletonAnimation3.Update(Time.deltaTime);
					// With a 1 s clip and rollRatio 0.3 the clips start at 0.3 s and EndRoll waits
					// 0.7 s, so the roll still ends when the clip does.
					StartCoroutine(EndRoll((1-rollRatio)*time));
				}
				break;
			case "stand_up":
				skeletonAnimation.loop = false;
				skeletonAnimation.AnimationName = animationName;
				skeletonAnimation2.loop = false;
				skeletonAnimation2.AnimationName = animationName;
				skeletonAnimation3.loop = false;
				skeletonAnimation3.AnimationName = animationName;
				// RollToStand only raises isRollToStandEnd once the stand-up clip has run; nothing
				// else is reset here.
				StartCoroutine(RollToStand(skeletonAnimation.state.GetCurrent(0).animation.duration));
				break;
			case "ass_ground_right_0":
			case "ass_ground_right_1":
			case "ass_ground_left_0":
			case "ass_ground_left_1":
			case "ass_jump_right_0":
			case "ass_jump_right_1":
			case "ass_jump_left_0":
			case "ass_jump_left_1":
				// Takedowns hand bone control to the clip like a roll, and AssassinateFinish
				// restores Override afterwards. Unlike the roll branch, Attacks must be a non-null
				// GunAttacks here.
				gunAttacks = (GunAttacks)character.Attacks;
				gunAttacks.gunRootTransform1.GetComponent<SkeletonUtilityBone>().mode = SkeletonUtilityBone.Mode.Follow;
				gunAttacks.gunRootTransform2.GetComponent<SkeletonUtilityBone>().mode = SkeletonUtilityBone.Mode.Follow;
				character.Head.GetComponent<SkeletonUtilityBone>().mode = SkeletonUtilityBone.Mode.Follow;
				character.Body.GetComponent<SkeletonUtilityBone>().mode = SkeletonUtilityBone.Mode.Follow;
				skeletonAnimation.loop = false;
				skeletonAnimation.AnimationName = animationName;
				skeletonAnimation2.loop = false;
				skeletonAnimation2.AnimationName = animationName;
				skeletonAnimation3.loop = false;
				skeletonAnimation3.AnimationName = animationName;
				StartCoroutine(AssassinateFinish(skeletonAnimation.state.GetCurrent(0).animation.duration));
				break;
			default:
				// walk_empty keeps the main skeleton's current clip here and only forces looping;
				// the third switch below sets its clips.
				if(animationName == "walk_empty")
				{
					skeletonAnimation.loop = true;
				}
				else{
					// Other states use the loop flag carried in the event args, which
					// UpdateAnimationEventArgs sets true only for idle0.
					skeletonAnimation.loop = args.Loop;
					skeletonAnimation.AnimationName = animationName;
				}
				break;
			}


			// For the player only, blood effects are timed as a share of the takedown clip: a 2 s
			// ground-right clip bleeds at 1.14 s, a jump takedown at 0.3 s, and left ground
			// takedowns get no effect.
			if(character.ai == null)
			{
				float time = skeletonAnimation.state.GetCurrent(0).animation.duration;

				switch (animationName) {
				case "ass_ground_right_0":
				case "ass_ground_right_1":
					StartCoroutine(assEffect(time*0.57f));
					break;
				case "ass_ground_left_0":
				case "ass_ground_left_1":
					break;
				case "ass_jump_right_0":
				case "ass_jump_right_1":
					StartCoroutine(assEffect(time*0.15f));
					break;
				case "ass_jump_left_0":
				case "ass_jump_left_1":
					StartCoroutine(assEffect(time*0.15f));
					break;
				}
			}

			// Except for walk_empty, every state listed here already went through the default
			// branch above. So the main skeleton is already on the same clip, and its duration is
			// the one read below.
			switch (args.State) {
			case AnimationState.replace_attackgun0:
			case AnimationState.replace_attackgun1:
			case AnimationState.replace_attackgun2:
			case AnimationState.replace_attackgun3:
			case AnimationState.replace_attackgun4:
			case AnimationState.replace_attackgun5:
			case AnimationState.replace_attackgun6:
				// Concatenating with "" yields the enum name; only the shooting skeleton plays the
				// swap clip.
				skeletonAnimation3.AnimationName = "" + args.State;
				StartCoroutine(CanChangeWeapon(skeletonAnimation.state.GetCurrent(0).animation.duration));
				break;
			case AnimationState.replace_bullet_gun0:
			case AnimationState.replace_bullet_gun1:
			case AnimationState.replace_bullet_gun2:
			case AnimationState.replace_bullet_gun3:
			case AnimationState.replace_bullet_gun4:
			case AnimationState.replace_bullet_gun5:
			case AnimationState.replace_bullet_gun6:
				skeletonAnimation3.AnimationName = "" + args.State;
				StartCoroutine(CanChangeBullet(skeletonAnimation.state.GetCurrent(0).animation.duration));
				break;
			case AnimationState.attackgun0:
			case AnimationState.attackgun1:
			case AnimationState.attackgun2:
			case AnimationState.attackgun3:
			case AnimationState.attackgun4:
			case AnimationState.attackgun5:
			case AnimationState.attackgun6:
			case AnimationState.attackgun_empty:
				// Aiming loops on all three skeletons, with the legs held in idle0 under the
				// weapon pose.
				skeletonAnimation.loop = true;
				skeletonAnimation2.loop = true;
				skeletonAnimation3.loop = true;
				
				skeletonAnimation.AnimationName = animationName;
				skeletonAnimation2.AnimationName = "idle0";
				skeletonAnimation3.AnimationName = animationName;
				break;
			case AnimationState.die0:
			case AnimationState.die1:
				// On death the main skeleton keeps the die clip from the default branch but stops
				// looping, and the movement skeleton plays it once.
				skeletonAnimation.loop = false;
				skeletonAnimation2.loop = false;
				skeletonAnimation2.AnimationName = animationName;
				break;
            case AnimationState.walk_empty:
                skeletonAnimation.loop = true;
                skeletonAnimation2.loop = true;
                skeletonAnimation3.loop = true;
                skeletonAnimation.AnimationName = animationName;
                skeletonAnimation2.AnimationName = "walk0";
                skeletonAnimation3.AnimationName = animationName;

                // walk_empty expects a ShotgunAttacks on the Character and hands its gun roots to
                // the walk clip.
                character.GetComponent<ShotgunAttacks>().gunRootTransform1.GetComponent<SkeletonUtilityBone>().mode = SkeletonUtilityBone.Mode.Follow;
                character.GetComponent<ShotgunAttacks>().gunRootTransform2.GetComponent<SkeletonUtilityBone>().mode = SkeletonUtilityBone.Mode.Follow;
                break;
			case AnimationState.attackgun0_thorn:
                Debugx.Log("knife..");
                StartCoroutine(ThronFinish(skeletonAnimation.state.GetCurrent(0).animation.duration));
				break;

                default:
                    break;
            }
		}

        /// <summary>
        /// Calls FinishAttack on the Character's attacks once the delay has passed.
        /// </summary>
        private IEnumerator CountAnimationStop(float time)
        {
            yield return new WaitForSeconds(time);
            character.Attacks.FinishAttack();
        }

		private IEnumerator CanChangeWeapon(float time)
		{
			yield return new WaitForSeconds(time);
			// After the swap clip a new weapon change is allowed; ChangeGunMovement is looked up
			// on the Character or its children.
			character.GetComponentInChildren<ChangeGunMovement>().CanChangeWeapon();
		}

		private IEnumerator CanChangeBullet(float time)
		{
			yield return new WaitForSeconds(time);

            // Re-enables bullet changes and clears the pending-change flag on
            // GroundMovementDigital. It then returns the main and shooting skeletons to the
            // current weapon's looping aim clip.
            character.GetComponentInChildren<ChangeBulletMovement>().CanChangeBullet();
            character.GetComponentInChildren<GroundMovementDigital>().isWillChangeBullet = false;
            var changeGun = GetComponentInParent<ChangeGunMovement>();
            if (changeGun != null)
            {
                skeletonAnimation.AnimationName = "attackgun" + changeGun.WeaponIndex;
                skeletonAnimation3.loop = true;
                skeletonAnimation3.AnimationName = "attackgun" + changeGun.WeaponIndex;
            }
		}

		/// <summary>
		/// After a roll, gives the bones back to scripts (Override) and clears isAutoRun and
		/// isRollToStandEnd. A roll started by isMyRun can then be stopped again through
		/// isCanStopCrunch.
		/// </summary>
		private IEnumerator EndRoll(float time)
		{
			GroundMovementCrunch roll = character.GetComponentInChildren<GroundMovementCrunch>();
			yield return new WaitForSeconds(time);
			GunAttacks attack = (GunAttacks)character.Attacks;
			if(attack != null)
			{
				attack.gunRootTransform1.GetComponent<SkeletonUtilityBone>().mode = SkeletonUtilityBone.Mode.Override;
				attack.gunRootTransform2.GetComponent<SkeletonUtilityBone>().mode = SkeletonUtilityBone.Mode.Override;
				character.Head.GetComponent<SkeletonUtilityBone>().mode = SkeletonUtilityBone.Mode.Override;
				character.Body.GetComponent<SkeletonUtilityBone>().mode = SkeletonUtilityBone.Mode.Override;
			}
			roll.isAutoRun = false;
			GroundMovementCrunch crunch = character.GetComponentInChildren<GroundMovementCrunch>();
			crunch.isRollToStandEnd = false;
			if(crunch.isMyRun){
				crunch.isCanStopCrunch = true;
			}
		}
		
		private IEnumerator RollToStand(float time)
		{
			yield return new WaitForSeconds(time);
			character.GetComponentInChildren<GroundMovementCrunch>().isRollToStandEnd = true;
		}

		/// <summary>
		/// After the takedown clip, restores Override control, switches the Character to its
		/// weapon's aim state and clears the takedown flags on AssassinateMovement.
		/// </summary>
		private IEnumerator AssassinateFinish(float time)
		{
			yield return new WaitForSeconds(time);
            Debugx.Log("1...");
			GunAttacks attack = (GunAttacks)character.Attacks;
			attack.gunRootTransform1.GetComponent<SkeletonUtilityBone>().mode = SkeletonUtilityBone.Mode.Override;
			attack.gunRootTransform2.GetComponent<SkeletonUtilityBone>().mode = SkeletonUtilityBone.Mode.Override;
			character.Head.GetComponent<SkeletonUtilityBone>().mode = SkeletonUtilityBone.Mode.Override;
			character.Body.GetComponent<SkeletonUtilityBone>().mode = SkeletonUtilityBone.Mode.Override;

            ChangeGunMovement changeGun = character.GetComponent<ChangeGunMovement>();
            if (changeGun != null)
            {
                // Enum arithmetic: WeaponIndex 3 selects the value three past attackgun0.
                character.AnimationState = AnimationState.attackgun0 + changeGun.WeaponIndex;
                Debugx.Log("2...");
            }

            Debugx.Log("3...");
			AssassinateMovement ass = character.GetComponent<AssassinateMovement>();
			if(ass != null)
			{
				ass.isInAssRange = false;
				ass.isAssing = false;
				ass.isInAssRange = false;
			}
			// AI characters must carry an OpponentAssassinateMovement, since this cast assumes it.
			if(character.ai != null)
				((OpponentAssassinateMovement)ass).isStartAss = false;
		}

		private IEnumerator ThronFinish(float time)
		{
			yield return new WaitForSeconds(time);
			// The thorn attack always returns to attackgun0, whatever weapon is held.
			character.AnimationState = AnimationState.attackgun0;
		}

		/// <summary>
		/// Plays the "Blood/Blood" particle effect at the knife gun point, facing the Character's
		/// direction; nothing plays if the KnifeGunManager or its point is missing.
		/// </summary>
		public IEnumerator assEffect(float time)
		{
			yield return new WaitForSeconds(time);
			KnifeGunManager knifeMan = character.GetComponentInChildren<KnifeGunManager>();
			if (knifeMan != null) {
				Transform effectPoint = knifeMan.gunPointTransform;
				if (effectPoint != null) {
					ParticleManager.Instance.PlayEffect ("Blood/Blood", effectPoint.position,null, character.FacingDirection);
				}
			}
		}
	}
}
