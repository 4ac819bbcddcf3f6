/*
 * Patrol and stop behaviour for an opponent character, plus its setup from game data. Init reads
 * health and a weapon number from the monster data, adds the matching AI gun attack component and
 * collects patrol x positions. Decide then runs each call as a small state machine over aiState.
 * It writes moveDir and returns the Character's state unchanged.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace ZendaRa.StrategyGameKit
{
    public class OpponentAI : AI
    {
        public OpponentInput input;
        /*决策延时*/
        public float minDecideTime;//最小决策时间
        public float maxDecideTime;//最大决策时间
        public float minStayTime;
        public float maxStayTime;
        private float decideTime;//决策所用时间（决策花费时间）
        private float stayTime;
        /*计时器*/
        private float decideTimer;//决策计时器
        private float stayTimer;
        /// <summary>
        /// X positions of the patrolPos children in child order; Decide cycles through them by
        /// currPatrolPosIndex.
        /// </summary>
        private List<float> patrolPosXList;
        public AIState aiState;
        /// <summary>
        /// -1 or 1 toward the next patrol point, 0 while stopped or attacking.
        /// </summary>
        public int moveDir;                 //移动方向
        public int currPatrolPosIndex;      //当前巡逻点
        public bool isPatrol;               //是否巡逻点
        public bool isFindPlayer;           //是否发现主角
        public int gunIndex;                //第几个枪
        /// <summary>
        /// Copied into the added AI gun attacks in Init, together with a 360 degree rotation limit.
        /// </summary>
        public float headRotate;
        public float bodyRotate;
        public bool isStop;

        public override void Init(Character character)
        {
            base.Init(character);
            input = GetComponent<OpponentInput>();
            decideTime = UnityEngine.Random.Range(minDecideTime, maxDecideTime);
            stayTime = UnityEngine.Random.Range(minStayTime, maxStayTime);

            character.MaxBlood = GameData.Instance.monsterDataDictionary[character.CharacterId].Health;
            character.Blood = character.MaxBlood;

            // AttackId holds a number offset by 10000: "10003" gives 3 and adds AIMp5GunAttacks. 0
            // or any number outside 1 to 6 adds nothing, and a non-numeric id makes int.Parse
            // throw.
            gunIndex = int.Parse(character.MonsterInfo.AttackId) - 10000;//武器编号
            Dictionary<int, Type> gunTypes = new Dictionary<int, Type>();
            gunTypes.Add(0,null);
            gunTypes.Add(1,typeof(AIPistolGunAttacks));
            gunTypes.Add(2,typeof(AISunchaGunAttacks));
            gunTypes.Add(3,typeof(AIMp5GunAttacks));
            gunTypes.Add(4,typeof(AITwoMp5GunAttacks));
            gunTypes.Add(5,typeof(AIShotGunAttacks));
            gunTypes.Add(6,typeof(AISubMachineGunAttacks));
            if(gunIndex < gunTypes.Count && gunTypes.ContainsKey(gunIndex) && gunTypes[gunIndex] != null)
            {
                gameObject.AddComponent(gunTypes[gunIndex]);
                AIGunAttacks aiGunAttacks = gameObject.GetComponent<AIGunAttacks>();
                if(aiGunAttacks != null)
                {
                    aiGunAttacks.maxRotateDegree = 360;
                    aiGunAttacks.headRotate = headRotate;
                    aiGunAttacks.bodyRotate = bodyRotate;
                }
            }
            // decideTime ends as 2 and stayTime as 3 whatever the min and max fields hold; Decide
            // waits decideTime seconds in the stop state.
            decideTime = 2;
            stayTime = 3;
            patrolPosXList = new List<float>();
            Transform g = transform.Find("patrolPos");
            if (g != null)
            {
                for (int i = 0; i < g.childCount; i++)
                {
                    patrolPosXList.Add(g.GetChild(i).position.x);
                }
            }
        }

        #region Decide Logic


        // 决策
        public override CharacterState Decide()
        {
            base.Decide();

            // Opponents that don't patrol never move; Decide only zeroes moveDir for them when
            // they attack.
            if (!isPatrol)      //所有非巡逻点上的敌人都在这占坑拉屎
            {
                if (aiState == AIState.attacking)
                {
                    //stop immediately
                    moveDir = 0;
                }
                return character.State;
            }

            if (aiState == AIState.stop)
            {
                moveDir = 0;
                decideTimer += Time.deltaTime;
                if (decideTimer >= decideTime)
                {
                    decideTimer = 0;
                    aiState = AIState.moving;
                }
            }
            else if (aiState == AIState.moving)
            {        //移动状态
                // Needs at least one patrol point. Direction is the sign of the remaining x
                // distance. Within 0.3 units the opponent stops and the index wraps, e.g. with
                // three points, index 2 moves to 0.
                float dis = patrolPosXList[currPatrolPosIndex] - character.transform.position.x;
                moveDir = (int)Mathf.Sign(dis);
                if (Mathf.Abs(dis) < 0.3f)
                {
                    aiState = AIState.stop;
                    currPatrolPosIndex = (currPatrolPosIndex + 1) % patrolPosXList.Count;
                }
            }
            else if (aiState == AIState.attacking)
            {
                //stop immediately
                moveDir = 0;
            }
            return character.State;
        }
        #endregion Decide Logic
    }
}
