/*
 * A pooled hit area spawned by an attack. CreateDamageBox takes an object from the pool, places it
 * at the attacker's offset mirrored by facing, and calls Init, which picks the layers to test from
 * the attacker's side and target type and starts a timer that returns the box to the pool. While
 * active, Update overlaps the box or circle shape every frame, damages each new character at most
 * once and may apply a cure buff; a NearestOpponent box is returned as soon as it hits its target.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ZendaRa.StrategyGameKit;


namespace ZendaRa.StrategyGameKit
{
    public class DamageBox : PoolObject
    {
        const int MAX_HIT = 10;//一次攻击范围内最多打到的敌人数

        protected float duration;
        /// <summary>
        /// Instance IDs of characters already hit; created once and cleared whenever the box goes
        /// back to the pool, so it survives reuse.
        /// </summary>
        protected HashSet<int> targetHashSet = null;
        protected DamageBoxData damageBoxData;
        public DamageBoxData DamageBoxData
        {
            get
            {
                return damageBoxData;
            }
        }
        protected ProjectileData projectileData;
        public ProjectileData ProjectileData
        {
            get
            {
                return projectileData;
            }
        }
        protected Character character;
        public Character Character
        {
            get
            {
                return character;
            }
        }
        protected Vector3 damageCauserVelocity;
        public Vector3 DamageCauserVelocity
        {
            get
            {
                return damageCauserVelocity;
            }
        }
        protected RaycastHit2D[] raycastHit2DArray;
        protected int layerMask;

        public virtual void Init(DamageBoxData damageBoxData, Character parent, Vector3 damageCauserVelocity, ProjectileData projectileData, Character target)
        {

            this.projectileData = projectileData;
            this.damageCauserVelocity = damageCauserVelocity;
            this.projectileTarget = target;

            // Allocated on every Init, including reuse from the pool.
            raycastHit2DArray = new RaycastHit2D[MAX_HIT];
            this.character = parent;
            this.damageBoxData = damageBoxData;
            this.duration = damageBoxData.duration;
            if (targetHashSet == null)
            {
                targetHashSet = new HashSet<int>();
            }
            // Layers are relative to the attacker: a Player's Opponent box tests the Opponent
            // layer, an Opponent's tests the Player layer, and All tests both. Any other character
            // type or target type leaves layerMask at the value it already held.
            if (this.character.CharacterType == CharacterType.Player)
            {
                switch (damageBoxData.targetType)
                {
                    case TargetType.Opponent:
                    case TargetType.NearestOpponent:
                        {
                            layerMask = 1 << LayerMask.NameToLayer("Opponent");
                            break;
                        }
                    case TargetType.Myself:
                    case TargetType.Teammate:
                        {
                            layerMask = 1 << LayerMask.NameToLayer("Player");
                            break;
                        }
                    case TargetType.All:
                        {
                            layerMask = 1 << LayerMask.NameToLayer("Player") | 1 << LayerMask.NameToLayer("Opponent");
                            break;
                        }
                }
            }
            else if (this.character.CharacterType == CharacterType.Opponent)
            {
                switch (damageBoxData.targetType)
                {
                    case TargetType.Opponent:
                    case TargetType.NearestOpponent:
                        {
                            layerMask = 1 << LayerMask.NameToLayer("Player");
                            break;
                        }
                    case TargetType.Myself:
                    case TargetType.Teammate:
                        {
                            layerMask = 1 << LayerMask.NameToLayer("Opponent");
                            break;
                        }
                    case TargetType.All:
                        {
                            layerMask = 1 << LayerMask.NameToLayer("Player") | 1 << LayerMask.NameToLayer("Opponent");
                            break;
                        }
                }
            }
			AudioManager.Instance.PlayTone (damageBoxData.toneName);
            // Every Init starts a new lifetime countdown of duration seconds.
            this.StartCoroutine(Remove());

        }

        IEnumerator Remove()
        {
            yield return new WaitForSeconds(duration);
            ResourceManager.Instance.ReturnObjectToPool(gameObject, false);//归还给资源池
            // Clearing after the return lets the next use of this pooled box hit the same
            // characters again.
            targetHashSet.Clear();
        }

        void Update()
        {
            //这一段攻击范围内的检测

            int hitNum = 0;
            // Both casts use a zero direction and distance, so they act as overlap tests at the
            // current position; the circle's radius is half of boxSize.x and the box is never
            // rotated.
            switch (damageBoxData.boxType)
            {
                case BoxType.Square:
                    hitNum = Physics2D.BoxCastNonAlloc(new Vector2(transform.position.x ,transform.position.y), damageBoxData.boxSize,
                    0, Vector2.zero, raycastHit2DArray, 0, layerMask);
                    break;
                case BoxType.Circle:
                    hitNum = Physics2D.CircleCastNonAlloc(new Vector2(transform.position.x,transform.position.y), damageBoxData.boxSize.x / 2,
                    Vector2.zero, raycastHit2DArray, 0, layerMask);
                    break;
            }
            
            if (hitNum <= 0)
            {
                return;
            }
            int tempInstanceId = 0;


            for (int i = 0; i < hitNum; i++)
            {
                // A character with several hurt boxes is found several times; the instance-ID
                // check below counts it once.
                CharacterHurtBox hurtBox = raycastHit2DArray[i].collider.gameObject.GetComponent<CharacterHurtBox>();

                //只作用于自己的伤害盒子，碰到的不是自己就跳过
                if (damageBoxData.targetType == TargetType.Myself)
                {
                    // For a Myself box, only null hurt boxes and the owner's own pass here, and
                    // the null ones are dropped just after.
                    if (hurtBox != null && hurtBox.Character != character) {
                        continue;
                    }
                }

                //如果碰撞到，但是碰撞到的东西又不是角色的话
                if (hurtBox == null)
                {
                    continue;
                }
                if (hurtBox.Character == null)
                {
                    continue;
                }

                tempInstanceId = hurtBox.Character.GetInstanceID();

                // Already-hit characters are skipped, so each is damaged at most once per box
                // lifetime.
                if (targetHashSet.Contains(tempInstanceId))
                {
                    continue;
                }
				
                targetHashSet.Add(tempInstanceId);
				DamageInfo damageInfo = null;

                //遥控手雷的那种空爆伤害
                if (damageBoxData.targetType == TargetType.NearestOpponent)
                {
                    //没有直接攻击目标，或碰到的就是直接攻击目标，则命中并回收伤害盒子
                    if (projectileTarget == null || hurtBox.Character == projectileTarget)
                    {
                        // Damages the target, returns the box at once and stops checking the
                        // remaining hits; when projectileTarget is set and this hit is someone
                        // else, the code falls through and damages that character as a normal hit.
                        damageInfo = new DamageInfo(this, damageCauserVelocity, projectileData, character);
                        hurtBox.Damage(damageInfo);

                        ResourceManager.Instance.ReturnObjectToPool(gameObject, false);
                        targetHashSet.Clear();
                        DealWithBuffIfExist(hurtBox.Character);
                        return;//停止在此处
                    }
                }

                // The damage info carries this box, the causer velocity, any projectile data given
                // at creation and the attacker.
                damageInfo = new DamageInfo(this, damageCauserVelocity, projectileData, character);
                hurtBox.Damage(damageInfo);

                DealWithBuffIfExist(hurtBox.Character);

            }
        }

        //只支持净化
        protected void DealWithBuffIfExist(Character character)
        {
            //#处理buff#
            Buff tempBuff = null;

            // A buffId missing from buffDataDictionary means no buff is applied.
            string buffId = damageBoxData.buffId;
            var buffDataDictionary = StrategyGameData.Instance.attackDataConfig.buffDataDictionary;
            if (buffDataDictionary.ContainsKey(buffId))
            {
                BuffData bd = buffDataDictionary[buffId];
                 //判断一下bd的类型，不同类型的添加方式不同
                BuffType type = bd.buffType;

                if (type == BuffType.Cure)
                {
                    // A new BuffCure component is added on each hit, even if the character already
                    // has one.
                    tempBuff = character.gameObject.AddComponent<BuffCure>();


                    tempBuff.Init(bd, character);

                    // The effect faces 1 when the box is to the right of the character, otherwise
                    // -1.
                    int dir = transform.position.x > character.transform.position.x ? 1 : -1;
                    ParticleManager.Instance.PlayEffect(bd.effectId, character.transform.position, character.transform, dir);


                }

            }
        }

        //投射物直接攻击目标
        private Character projectileTarget;


        /// <summary>
        /// 生成一个伤害盒子 向内存池申请 注意这里把projectile也给传了
        /// </summary>
        public static void CreateDamageBox(DamageBoxData damageBoxData, Character character, Vector3 basePosition,
            int direction, Vector3 projectileVelocity, ProjectileData projectileData = null, Character target = null)
        {
            GameObject obj = ResourceManager.Instance.GetObjectFromPool("damage_box", true, 5, typeof(DamageBox), true);

            if (obj != null)
            {
                // The x offset is mirrored by direction: offset (0.5, 0.2, 0) with direction -1
                // puts the box at basePosition + (-0.5, 0.2, 0). If the pool returns null, nothing
                // is created.
                obj.transform.position = basePosition + new Vector3(direction * damageBoxData.offset.x, damageBoxData.offset.y, damageBoxData.offset.z);
				obj.GetComponent<DamageBox>().Init(damageBoxData, character, projectileVelocity, projectileData, target);
            }
        }

    }

}
