using System.Collections.Generic;
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
    /// <summary>
    /// An opponent's gun, added by OpponentAI. AIAttackRange reports the player (an opponent that
    /// has not seen it yet sees only ahead); then the opponent attacks: it draws its gun first
    /// (OpponentTakeOutGunMovement), aims arm, body and head at the player and fires through the
    /// GunManager on its "gebo" with its MonsterData's AttackId row, in waves of AttackLastTime
    /// seconds with DelayTimePerWave seconds between. It needs no bullets, joystick or player
    /// movements, so it sets itself up without GunAttacks.Init.
    /// </summary>
    public class AIGunAttacks : GunAttacks
    {
        [HideInInspector]
        public Transform player;
        protected OpponentAI ai;
        private Character playerCharacter;
        private OpponentTakeOutGunMovement takeOutGun;
        private float findTime;

        public override Movement Init(Character character)
        {
            this.character = character;
            ai = GetComponent<OpponentAI>();
            takeOutGun = GetComponent<OpponentTakeOutGunMovement>();
            gunRootTransform1 = transform.FindDeepChild("dabi1");
            gunRootTransform2 = transform.FindDeepChild("dabi2");
            gunManager = transform.FindDeepChild("gebo").GetComponent<GunManager>();
            gunManager.Init();
            AttackData = GameData.Instance.attackDataDictionary[character.MonsterInfo.AttackId];
            attacks = new List<AttackData> { AttackData };
            cooldownTimers = new float[1];
            coolDownTimes = new float[] { AttackData.Cd };
            currentAttack = -1;
            return this;
        }

        public void FindPlayer(Transform target)
        {
            if (player == null && (target.position.x - transform.position.x) * character.LastFacedDirection >= 0)
            {
                See(target);
            }
        }

        public void LeavePlayer(Transform target)
        {
            if (player != null)
            {
                Lose(AIState.stop);
            }
        }

        protected void See(Transform target)
        {
            player = target;
            playerCharacter = target.GetComponent<Character>();
            findTime = Time.time;
            ai.aiState = AIState.attacking;
            ai.isFindPlayer = true;
        }

        protected void Lose(AIState state)
        {
            player = null;
            ai.aiState = state;
            ai.isFindPlayer = false;
        }

        public override bool WantsAttack()
        {
            if (player == null)
            {
                // A patrol not yet started (thinging) with no player in sight stops a while, then walks on.
                if (ai.aiState == AIState.thinging)
                {
                    ai.aiState = AIState.stop;
                }
                return false;
            }
            if (!enabled || character.Blood <= 0 || playerCharacter.Blood <= 0 || cooldownTimers[0] > 0
                || character.Input.ShootButton != ButtonState.DOWN || character.CurrentMovement is AssassinateMovement
                || (takeOutGun != null && !takeOutGun.isTakeOutGun))
            {
                return false;
            }
            MonsterData info = character.MonsterInfo;
            if (info.DelayTimePerWave > 0 && (Time.time - findTime) % (info.AttackLastTime + info.DelayTimePerWave) >= info.AttackLastTime)
            {
                return false;
            }
            currentAttack = 0;
            return true;
        }

        protected override void OnRotateController()
        {
            if (player == null)
            {
                return;
            }
            Vector3 forward = Vector3.right * character.LastFacedDirection;
            Vector3 direction = player.position - gunRootTransform1.position;
            direction.z = 0;
            if (Vector3.Angle(forward, direction) > maxRotateDegree)
            {
                return;
            }
            Quaternion aim = Quaternion.FromToRotation(forward, direction);
            character.Body.rotation = Quaternion.Lerp(Quaternion.identity, aim, bodyRotate);
            character.Head.rotation = Quaternion.Lerp(Quaternion.identity, aim, headRotate);
            gunRootTransform1.rotation = aim;
        }

        protected override void DoAttack(AttackData attackData)
        {
            gunManager.Fire(attackData);
            if (attackData.AttackAudio != "No")
            {
                AudioManager.Instance.PlayTone(attackData.AttackAudio + (playerCharacter.isSlowTime ? "Slow" : "Normal"));
            }
            gunManager.GenerateShellCase();
        }
    }
}
