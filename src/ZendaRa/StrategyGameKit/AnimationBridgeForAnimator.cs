/*
 * Mirrors the Character's animation state onto a Unity Animator by playing the Animator state
 * whose name equals the enum name. Start subscribes to ChangeAnimationState and registers on the
 * Character. Takedown and gun-draw states also start coroutines that wait for the matching clip's
 * length, found by name in the controller. The coroutines then damage the Character or, for AI
 * opponents, finish the draw.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// Animation bridge.
    /// </summary>
    public class AnimationBridgeForAnimator : MonoBehaviour
    {
        protected Animator animator;

        public Animator Animator
        {
            get
            {
                return this.animator;
            }
        }

        protected Character character;

        private void Start()
        {
            // GetComponentInParent also checks this object, so the Character may be here or on any
            // parent.
            character = GetComponentInParent<Character>();
            if(character == null)
            {
                character = GetComponentInParent<Character>();
            }
            character.ChangeAnimationState += AnimationStateChanged;

            if(animator == null)
            {
                animator = GetComponent<Animator>();
            }
            character.AnimationBridgeForAnimator = this;
        }

        private void OnDestroy()
        {
            if(character != null)
                character.ChangeAnimationState -= AnimationStateChanged;
        }
        
        protected void AnimationStateChanged(object sender, AnimationEventArgs args)
        {
			string animationName =  args.State.ToString();

			if(animator != null)
			{ 
				// The controller needs a state named exactly like the enum value for Play to find
				// it.
				animator.Play(animationName);

				switch(animationName) {
					case "ass_ground_right_0":
					case "ass_ground_right_1":
					case "ass_ground_left_0":
					case "ass_ground_left_1":
					case "ass_jump_right_0":
					case "ass_jump_right_1":
					case "ass_jump_left_0":
					case "ass_jump_left_1":
                    // Takedowns reset the body rotation before the clip, for AI gun attacks only.
                    AIGunAttacks aiGunAttacks = character.Attacks as AIGunAttacks;
                    if (aiGunAttacks != null)
						{
							Debugx.Log("two hand are overrided");
							character.Body.rotation = Quaternion.identity;
						}
						Debugx.Log("~~~~~" +GetClipLength(animator,animationName));
						// Takedown clips end with the Character taking 1000 damage shortly before
						// the clip ends.
						StartCoroutine(FinishAss(GetClipLength(animator,animationName)));
						break;
					case "replace_attackgun0":
					case "replace_attackgun1":
					case "replace_attackgun2":
					case "replace_attackgun3":
					case "replace_attackgun4":
					case "replace_attackgun5":
					case "replace_attackgun6":
						StartCoroutine(FinishTakeOutGun(GetClipLength(animator,animationName)));
						break;
				}
			}
			
			
        }

		/// <summary>
		/// Linear search of the controller's clips by exact name; the first match wins. Returns 0
		/// for a null animator, an empty name, no controller, no clips or no match; e.g. a 1.5 s
		/// clip named "ass_jump_left_0" gives 1.5.
		/// </summary>
		public float GetClipLength(Animator animator,string clip)
		{
			if( null == animator || string.IsNullOrEmpty(clip) || null == animator.runtimeAnimatorController )
			{
				return 0;
			}
			RuntimeAnimatorController ac =  animator.runtimeAnimatorController;
			AnimationClip[] tAnimationClips = ac.animationClips;
			if( null == tAnimationClips || tAnimationClips.Length <= 0 )
			{
				return 0;
			}
			AnimationClip tAnimationClip;
			for (int tCounter = 0, tLen = tAnimationClips.Length; tCounter < tLen; tCounter++)
			{
				tAnimationClip = ac.animationClips[tCounter];
				if ( null != tAnimationClip && tAnimationClip.name == clip) {
					return tAnimationClip.length; 
				}
			}
			return 0;
		}
		

        public void Update()
        {
        }

        //停尸
        private IEnumerator FinishAss(float time)
		{
			// Fires 0.4 s before the clip ends: a 1.5 s takedown deals the damage at 1.1 s.
			yield return new WaitForSeconds(time-0.4f);
            character.Damage(null,1000);
		}
        private IEnumerator FinishTakeOutGun(float time)
        {
            yield return new WaitForSeconds(time);
            // Players only wait out the clip. AI opponents also wait AttackInitDelay before
            // finishing the draw through OpponentTakeOutGunMovement, which must be on this object.
            if (character.ai != null)
            {
                float delayTime = character.MonsterInfo.AttackInitDelay;
                yield return new WaitForSeconds(delayTime);
                GetComponent<OpponentTakeOutGunMovement>().FinishTakeOutGun();
            }
        }
    }
    public class AnimationEventArgs : EventArgs
    {
        /// <summary>
        /// Only State is set here; PreviousState and Loop keep their defaults until
        /// UpdateAnimationEventArgs runs, so Loop reads false.
        /// </summary>
        public AnimationEventArgs(AnimationState state, AnimationState previousState)
        {
            State = state;
        }

        public AnimationState State { get; protected set; }

        public AnimationState PreviousState { get; protected set; }

        public bool Loop { get; protected set; }

        /// <summary>
        /// Allows one args object to be reused: overwrites both states and sets Loop true only for
        /// idle0, false for every other state.
        /// </summary>
        public virtual void UpdateAnimationEventArgs(AnimationState state, AnimationState previousState)
        {
            State = state;
            PreviousState = previousState;

            string stateStr = state.AsString();

            switch (state)
            {
                case AnimationState.idle0:
                    Loop = true;
                    break;
                default:
                    Loop = false;
                    break;
            }
        }
    }
}
