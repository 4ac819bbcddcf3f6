using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// The player's takedown. An enemy within assRange ahead (a hurt box in assLayerMask) that
    /// lives and has its back turned puts the player in range (isInAssRange); the input's
    /// ActionButton then plays ass_ground_right_0/left_0 (ass_jump_* when airborne) and the
    /// victim's OpponentAssassinateMovement the matching _1 clip. AnimationBridge ends it after
    /// the clip. The cooldown (isInCd) runs assTime seconds, shown by the fight view.
    /// </summary>
    public class AssassinateMovement : Movement
    {
        public float assRange = 1.5f;
        public float assTime = 5f;
        public LayerMask assLayerMask;
        [HideInInspector]
        public bool isInAssRange;
        [HideInInspector]
        public bool isAssing;
        [HideInInspector]
        public bool isInCd;
        [HideInInspector]
        public float assTimer;
        protected AnimationState assState;
        private Character target;

        void Update()
        {
            if (isInCd)
            {
                assTimer += Time.deltaTime;
                isInCd = assTimer < assTime;
            }
        }

        public override AnimationState AnimationState
        {
            get { return assState; }
        }

        public override bool WantsControl()
        {
            if (character.CurrentMovement == this)
            {
                return isAssing;
            }
            isInAssRange = FindTarget();
            return CanTakeControl && isInAssRange && !isInCd && character.Input.ActionButton == ButtonState.DOWN;
        }

        public override void GainingControl()
        {
            isAssing = true;
            isInCd = true;
            assTimer = 0;
            bool right = character.LastFacedDirection == 1;
            if (character.Grounded)
            {
                assState = right ? AnimationState.ass_ground_right_0 : AnimationState.ass_ground_left_0;
            }
            else
            {
                assState = right ? AnimationState.ass_jump_right_0 : AnimationState.ass_jump_left_0;
            }
            OpponentAssassinateMovement victim = target.GetComponent<OpponentAssassinateMovement>();
            victim.assState = assState + 1;
            victim.isStartAss = true;
            FightSceneView.Instance.StartCoroutine(FightSceneView.Instance.IAssassinateCoolDown());
        }

        /// <summary>
        /// A takedown clip's event: the player steps up to the victim's back.
        /// </summary>
        public void Move(string eventName, bool isMove)
        {
            if (isMove && target != null)
            {
                Vector3 position = character.transform.position;
                position.x = target.transform.position.x - character.LastFacedDirection * assRange / 2;
                character.transform.position = position;
            }
        }

        private bool FindTarget()
        {
            RaycastHit2D hit = Physics2D.Raycast(character.transform.position, Vector2.right * character.LastFacedDirection, assRange, assLayerMask);
            target = hit.collider != null ? hit.collider.GetComponentInParent<Character>() : null;
            return target != null && target.ai != null && target.Blood > 0
                && target.LastFacedDirection == character.LastFacedDirection
                && target.GetComponent<OpponentAssassinateMovement>() != null;
        }
    }
}
