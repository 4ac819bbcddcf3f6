/*
 * Gun attack movement built on Attacks: it aims an arm bone toward the joystick, tracks loaded and
 * carried ammo, fires through GunManager, and on running dry flags a reload or switches weapon.
 * Init finds the bones and GunManager by child name, takes the joystick input, then runs
 * base.Init, whose InitAttack loads AttackData by key 1000 plus GetIndex and fills the ammo once.
 * Init must run before Update, which reads the joystick each frame, and WantsAttack refuses while
 * the character is dead or in ChangeBulletMovement.
 */
using UnityEngine;
using System.Collections;
using Spine.Unity;
using Spine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;
namespace ZendaRa.StrategyGameKit {
	public class GunAttacks : Attacks {
		public Transform gunRootTransform1;//抢末端
		public Transform gunRootTransform2;//抢末端
		[HideInInspector]public Transform gunPoint;//这里的guonPoint是抢的头部
		[HideInInspector]public Transform gunPoint2;// 用来生成弹壳的根
		[HideInInspector]public Transform gunMiddle;// 生成弹壳效果的末端
        /// <summary>
        /// Widest angle, in degrees, between the stick and the facing direction that still turns
        /// the arm.
        /// </summary>
        public float maxRotateDegree;
		protected Quaternion baseRotation1Right;
		protected Quaternion baseRotation1Left;
		[HideInInspector]public Transform rotateTra;
		protected SingleJoyStickInput baseInput;
		[HideInInspector]public GunManager gunManager;
		public float adjustAngle1;
		public float adjustAngle2;
		bool isInited;
        public Quaternion currGunRoot1;
        public Quaternion currGunRoot2;
        public float headRotate = 0.5f;
        public float bodyRotate = 0.3f;
        public GunAttacks()
        {
        }
        int currBulletNum = 0;//也可以理解成弹夹
        public int CurrBulletNum
        {
            get
            {
                return currBulletNum;
            }
            // Every write notifies changeBulletNum if set and refreshes FightSceneView's cartridge
            // display.
            set
            {
                currBulletNum = value;
                if (changeBulletNum != null)
                {
                    changeBulletNum();
                }

                FightSceneView.Instance.UpdateCartriage();
            }
        }
        /// <summary>
        /// Counts every round carried, including those loaded, since each shot lowers both
        /// counters.
        /// </summary>
        int maxBulletNum;//带着的全部子弹
        public int MaxBulletNum
        {
            get
            {
                return maxBulletNum;
            }
            set
            {
                maxBulletNum = value;
                
                FightSceneView.Instance.UpdateCartriage();
            }
        }
        public int cartridgeClipNum = 0;//弹夹容量

        //子弹空了
        public NoBullet noBullet;
        public bool isBulletInit = false;
        public ChangeBulletNum changeBulletNum;
        public ChangeMaxBulletNum changeMaxBulletNum;

        public override void InitAttack()
        {
            ChangeGunMovement cgm = GetComponent<ChangeGunMovement>();
            if (cgm != null)
            {
                if (cgm.WeaponIndex != -1)
                {
                }
                // The key is 1000 plus this component's index, so a component at index 1 reads
                // entry "1001"; without a ChangeGunMovement no data is loaded here.
                this.AttackData = GameData.Instance.attackDataDictionary[string.Empty + (1000 + GetIndex())];
                InitOnce();
            }
        }

        public int GetIndex()
        {
            // Returns the position, among GunAttacks on this object and its children, of the first
            // component with exactly this runtime type, or -1 if none; two components of the same
            // type share an index.
            GunAttacks[] cgAttack = this.gameObject.GetComponentsInChildren<GunAttacks>();
            for (int i = 0; i < cgAttack.Length; i++)
            {
                if (cgAttack[i].GetType() == this.GetType())
                {
                    return i;
                }
            }

            return -1;
        }
        public override Movement Init(Character character)
        {

            gunRootTransform1 = transform.FindDeepChild("dabi1");
            d.D("find::::" + gunRootTransform1);
            gunRootTransform2 = transform.FindDeepChild("dabi2");
            gunPoint = transform.FindDeepChild("qiang0");
            gunMiddle = transform.FindDeepChild("qiang0");
            rotateTra = transform.FindDeepChild("gebo");
            gunManager = transform.FindDeepChild("gebo").GetComponent<GunManager>();
            d.D("init finish");
            // Input must be a SingleJoyStickInput or the cast throws.
            baseInput = (SingleJoyStickInput)character.Input;
            if (gunManager != null)
            {
                gunManager.Init();
            }
            // base.Init calls InitAttack, which loads AttackData and the ammo.
            Movement temp = base.Init(character);
            if (gunRootTransform1 != null && !isInited)
            {
                baseRotation1Right = Quaternion.Euler(0, 0, 224);
                // Mirrors the right-facing base angle: 360 - 224 gives 136 degrees for facing
                // left; isInited keeps this to the first Init.
                baseRotation1Left = Quaternion.Euler(new Vector3(0, 0, 360 - baseRotation1Right.eulerAngles.z));//224
                isInited = true;
            }
            return temp;
        }
        //根据不同枪械重写该方法
        public virtual void InitOnce(){

            // Runs once per component: the clip starts full and the carried total equals one clip,
            // so BulletNum 30 gives 30 loaded and 30 total.
            if(!isBulletInit){
                isBulletInit = true;
                cartridgeClipNum = this.AttackData.BulletNum;
                CurrBulletNum = cartridgeClipNum;
                MaxBulletNum = CurrBulletNum;

            }
        }

        public void InitForEndless(int bulletNum)
        {
            cartridgeClipNum = this.AttackData.BulletNum;
            // bulletNum 45 with a 30-round clip loads 30 and carries 45; bulletNum 20 loads and
            // carries 20.
            if (bulletNum <= cartridgeClipNum)
            {
                CurrBulletNum = bulletNum;
            }
            else
            {
                CurrBulletNum = cartridgeClipNum;
            }
            MaxBulletNum = bulletNum;

        }

        void Update()
        {
            // A dead character neither aims nor counts down cooldowns.
            if (character.Blood <= 0)
            {
                return;
            }
            OnRotateController();
            if (cooldownTimers != null)
            {
                for (var i = 0; i < cooldownTimers.Length; ++i)
                {
                    if (cooldownTimers[i] > 0)
                    {
                        cooldownTimers[i] -= Time.deltaTime;
                    }
                }
            }
        }

        protected virtual void OnRotateController()
        {
            Vector3 normalizedDirection = baseInput.JoystickInputVector;
            if (normalizedDirection.magnitude > 0)
            {
                if (character.LastFacedDirection == 1)
                {
                    // Facing right with the stick at (1,1): the angle is 45, and if under
                    // maxRotateDegree the arm becomes 224 + 45 = 269 degrees about z; outside the
                    // cone the arm keeps its last rotation.
                    if (Vector3.Angle(Vector3.right, normalizedDirection) < maxRotateDegree)
                    {
                        gunRootTransform1.rotation = baseRotation1Right * Quaternion.FromToRotation(Vector3.right, normalizedDirection);
                    }

                }
                else if (character.LastFacedDirection == -1)
                {
                    if (Vector3.Angle(Vector3.left, normalizedDirection) < maxRotateDegree)
                    {
                        gunRootTransform1.rotation = baseRotation1Left * Quaternion.FromToRotation(Vector3.left, normalizedDirection);
                    }

                }
            }
        }
       
        protected virtual void StartBulletTime()
        {
            if (((SingleJoyStickInput)(character.input)).BulletTimeButton == ButtonState.DOWN)
            {
                StartCoroutine(BulletTime());
            }
        }

        //子弹时间协程
        IEnumerator BulletTime()
        {
            // The loop runs once, so the time scale is set to 0.2 for one WaitForSeconds(1f) and
            // then restored to 1.
            var time = 1;
            TimeManager.Instance.SetTimeScale(0.2f);
            while (time-- > 0)
            {
                yield return new WaitForSeconds(1f);
            }
            TimeManager.Instance.SetTimeScale(1f);
        }

        /// <summary>
        /// 当该方法返回true时，在UpdateBrain()中就会调用 Attack
        /// </summary>
        public override bool WantsAttack()
        {
            if (character.Blood <= 0)
            {
                return false;
            }

            if (!enabled)
            {
                return false;
            }
            // No shot while the reload movement is active.
            if (character.CurrentMovement is ChangeBulletMovement)
            {
                return false;
            }
            for (int i = 0; i < attacks.Count; i++)
            {

                // Needs a ready cooldown and the shoot button pressed; the first matching attack
                // is chosen.
                if (cooldownTimers[i] <= 0 && ((SingleJoyStickInput)(character.input)).shootButton.ButtonState == ButtonState.DOWN)
                {
                    currentAttack = i;

                    return true;
                }

				//调试用   方便测试
				if(Input.GetKey(KeyCode.J) && cooldownTimers[i] <= 0){
					currentAttack = i;
					return true;
				}
            }
            return false;
        }

        /// <summary>
        /// 攻击相关操作
        /// </summary>
        /// <param name="attackData"></param>
        protected override void DoAttack(AttackData attackData)
        {
            if(CurrBulletNum <= 0){
                // An empty clip fires nothing, yet FinishAttack2 still restarts the cooldown after
                // 0.1 s.
                StartCoroutine(character.Attacks.FinishAttack2());
            }else{
                gunManager.Fire(attackData);

                //声效合成方式列为：ak47Normal ak47Slow
                //默认无声效为No
                if (attackData.AttackAudio != "No")
                {
                    if (character.isSlowTime)
                    {
                        AudioManager.Instance.PlayTone(attackData.AttackAudio + "Slow");
                    }
                    else
                    {
                        AudioManager.Instance.PlayTone(attackData.AttackAudio + "Normal");
                    }
                }

                gunManager.GenerateShellCase();
                CurrBulletNum--;
                MaxBulletNum--;
                // Clip 30 with 1 loaded and 31 carried: after the shot 0 are loaded and 30
                // carried, so noBullet fires and the reload flag is set. With nothing carried
                // left, no reload is flagged.
                if (CurrBulletNum <= 0 && MaxBulletNum > 0)
                {
                    if(noBullet != null) { noBullet(); };
                    //弹夹换子弹
                    character.GetComponent<ChangeBulletMovement>().isChangeBulet = true;
                }

                //当打枪的子弹打完了的时候
                if (MaxBulletNum == 0)
                {

                    int weaponIndex = GetComponent<ChangeGunMovement>().WeaponIndex;
                    // From WeaponIndex down to 1, picks the first owned weapon (key 1000 plus
                    // index) that still has ammo, else weapon 0; index 3 with weapon 2 owned and
                    // loaded switches to 2. At index 0 nothing switches.
                    if (weaponIndex >= 1)
                    {
                        Debugx.Log("index :::" + weaponIndex);
                        int index = 0;
                        for (int i = weaponIndex; i >= 1; i--)
                        {
                            string attackHashString = string.Empty + (1000 + i);
							if (CustomData.Instance.dataUnion.currWeapon.Contains (attackHashString) && 
								((GunAttacks)character.GetComponent<ChangeGunMovement>().attackList[i]).maxBulletNum > 0)
                            {
                                index = i;
                                break;
                            }

                        }
                        character.GetComponent<ChangeGunMovement>().PickUpWeapon(index);
                    }
                }
            }
        }

        //换弹处理
        public void ChangeBullet()
        {
            Debugx.Log("1...");
            // Clip 30, 5 loaded, 20 carried: space 25, spare 15, so all 20 end up loaded. With 100
            // carried the spare 95 covers the space and the clip fills to 30. MaxBulletNum is left
            // alone because it already counts loaded rounds.
            int emptyBulletNum = cartridgeClipNum - CurrBulletNum;//弹夹还能装的子弹数
            int currentChangeBulletNum = MaxBulletNum - CurrBulletNum;//你总弹药减除前夹弹药，是你可换的总共子弹量
            if (currentChangeBulletNum >= emptyBulletNum)
            {
                Debugx.Log("2...");
                CurrBulletNum = cartridgeClipNum;

            }
            else
            {
                Debugx.Log("3...");
                CurrBulletNum = MaxBulletNum;//啊把总量装进弹夹
            }
        }
    }
}
