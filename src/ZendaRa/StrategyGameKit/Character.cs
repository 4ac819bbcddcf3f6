using System;
using UnityEngine;

using System.Collections;
using System.Collections.Generic;
using ZendaRa.StrategyGameKit;

namespace ZendaRa.StrategyGameKit
{
    
 
	/// <summary>
	/// Drives one unit each frame. It picks which Movement has control, applies feet collisions and
	/// gravity, runs that movement, and tracks health, pickups and death.
	/// </summary>
	[RequireComponent(typeof(Animator))]
    public class Character : PoolObject,IMob,IStrategy
    {
        public BaseInput input;

        [HideInInspector]
        public  PlayerController playerController;


        
        public LayerMask geometryLayerMask;
        
        public LayerMask sideLayerMask;

        protected bool Active = true;
        
        private bool grounded;
        
        
        //The NoAlloc raycast class which is used to detect feet collisions
        protected NoAllocationRaycast footCollider;
        protected NoAllocationRaycast rightSideCollider;
        protected NoAllocationRaycast leftSideCollider;

        [HideInInspector]
        public AnimationState defaultAnimationState;

        #region Feet Collisions
        [HideInInspector]
        public bool characterCanFall;

        [HideInInspector]
        public float feetHeight;

        [HideInInspector]
        public float groundedLookAhead;

        [HideInInspector]
        public float feetWidth;
        #endregion

        #region Side Collisions
        [HideInInspector]
        public bool detectSideCollisions;

        [HideInInspector]
        public float sideHeight;

        [HideInInspector]
        public float sideWidth;
        #endregion
        public Transform feetPos;
        private BaseCollision baseCollision;
        
        
        public Transform rootPos;

        /// <summary>
        /// This is copied into currentFacingDirection in InitMovement. A value of 0 passes the
        /// range, but LastFacedDirection reports it as 1, and SwitchDirection leaves 0 unchanged.
        /// </summary>
        [RangeAttribute(-1, 1)] 
        public int startFacingDirection = 1;
        
        /// <summary>
        /// This is the lowest vertical speed allowed. AddVelocity, SetVelocityY and ApplyGravity
        /// raise Velocity.y back to it.
        /// </summary>
        [HideInInspector]
        public float terminalVelocity = -15f;
        
        /// <summary>
        /// Multiplied by frame time and added to Velocity.y each frame the unit is not grounded. A
        /// negative value pulls downward.
        /// </summary>
        public float customGravity = -15f;
        
        [HideInInspector]
        public AI ai;

        protected Transform myTransform;
        protected AnimationState animationState;

        protected string overrideState;
        protected AnimationEventArgs animationEventArgs;
        protected DamageInfoEventArgs damageEventArgs;


        protected int currentFacingDirection;
        protected Character currentTarget;

        protected int animationPriority;
        protected Movement deathMovement;
        
        protected GroundMovement groundMovement;
        protected Movement airMovement;
        protected DamageMovement  damageMovement;
        
        protected Movement activeMovement;
        protected Movement activeAttack;


        protected Movement[] movements;
        protected Attacks attacks;
        protected GunManager gunManager;

        protected Transform head;
        protected Transform body;
        
        private float pushDistance;
        private float pushSpeed;
        private int  currentWeaponCount;
        private int maxWeaponCount;
    
        
        private int maxMoveDistance;
        
        private int currentMoveDistance;
        
        private bool isFinish = false;
    
        
        private MonsterData monsterInfo;
        
        
        public Transform walkListen;
        public Transform walkHead;
        public Transform walkBody;
       
        public ChangeGunMovement changeMovement;
       
        
       

        
        public RaycastHit2D[] walkListenHits = new RaycastHit2D[1];
        public RaycastHit2D[] walkHeadHits = new RaycastHit2D[1];
        public RaycastHit2D[] walkBodyHits = new RaycastHit2D[1];
    
        /// <summary>
        /// Set only for units without AI, as the height of rootPos above feetPos. For example, root
        /// y 1.2 and feet y 0.2 give 1.0.
        /// </summary>
        public float feetLegth = 0;
        
        #region Properties
        public BaseInput Input
        {
            get { return input; }
        }

        public BaseCollision BaseCollision
        {
            get { return baseCollision; }
        }
        public DamageMovement DamageMovement
        {
            get { return damageMovement; }
        }
        public Movement ActiveAttack
        {
            get { return activeAttack; }
           
        }

        public Attacks Attacks
        {
            get { return attacks; }
            set { attacks = value; }
        }
        public GunManager GunManager
        {
            get { return gunManager; }
            set { gunManager = value; }
        }
        
        public Transform Head
        {
            get { return head; }
            set { head = value; }
        }
        
        public Transform Body
        {
            get { return body; }
            set { body = value; }
        }
        
        public int CurrentWeaponCount
        {
            get { return currentWeaponCount; }
        }
        
        public int MaxWeaponCount
        {
            get { return maxWeaponCount; }
            
        }
        
        public int MaxMoveDistance
        {
            get { return maxMoveDistance; }
           
        }
        
        public int CurrentMoveDistance
        {
            get { return currentMoveDistance; }
            
        }
        
        public virtual int ContinueShootCount { get; private set; }

        public virtual float MaxBlood { get; set; }
        
        public virtual float Blood { get; set; }

        /// <summary>
        /// This event gets fired when the characters animation state changes
        /// </summary>
        public event EventHandler<AnimationEventArgs> ChangeAnimationState;
        
        /// <summary>
        /// Called when the character has switched direction
        /// </summary>
        public event EventHandler<EventArgs> SwitchFaceDireciton;
        
        /// <summary>
        /// This event gets fired when the character is damaged
        /// </summary>
        public event EventHandler<EventArgs> DamagedEvent;
        
        /// <summary>
        /// This event gets fired when the character was killed by an object
        /// </summary>
        public event EventHandler<EventArgs> DeadEvent;
        
        /// <summary>
        /// This event gets fired when the character is firing a gun
        /// </summary>
        public event EventHandler<EventArgs> FireEvent;
        
        public event EventHandler<EventArgs> MoveDistanceEvent;
      

        
        /// <summary>
        /// Called when the character's animation state changes
        /// </summary>
        public virtual void OnChangeAnimationState()
        {
            if(ChangeAnimationState != null)
                ChangeAnimationState(this, animationEventArgs);
        }
        
        /// <summary>
        /// CAlled when the character has switched directions
        /// </summary>
        public virtual void OnSwitchDirection()
        {
            // Listeners receive null args, so a handler must not read them.
            if(SwitchFaceDireciton != null)
                SwitchFaceDireciton(this, null);
        }

        /// <summary>
        /// Called when the character's animation state changes from one state to another
        /// </summary>
        protected virtual void OnChangeAnimationState(AnimationState state, AnimationState previousState)
        {
            // The same animationEventArgs object is updated and passed on every change. A handler
            // that keeps it will later see newer states.
            if(ChangeAnimationState != null)
            {
                animationEventArgs.UpdateAnimationEventArgs(state, previousState);
                ChangeAnimationState(this, animationEventArgs);
            }
        }
        
        /// <summary>
        /// The absolute transform of this character
        /// </summary>
        public virtual Transform Transform
        {
            get { return myTransform; }
        }
        
        /// <summary>
        /// The way this character is currently facing
        /// </summary>
        public virtual int FacingDirection
        {
            // activeMovement stays null until TransitionMovementControl assigns one; until then
            // the character's own facing is used.
            get {return activeMovement != null ? activeMovement.FacingDirection : LastFacedDirection;}
        }

        

        
        /// <summary>
        /// The current animation state
        /// </summary>
        public virtual AnimationState AnimationState
        {
            get { return animationState; }
            
            set
            {
                //Call the event for the Mob setting its animation state
                if(value != animationState)
                {
                    // The event fires before the field changes. During handlers, the field still
                    // holds the previous state.
                    OnChangeAnimationState(value, animationState);
                    
                    animationState = value;
                }
                    
            }
        }

        /// <summary>
        /// Meant to run as a coroutine. After 0.1 s it writes the field directly, so
        /// ChangeAnimationState is not raised for this change.
        /// </summary>
        public IEnumerator Revert(AnimationState state)
        {           
            yield return new WaitForSeconds(0.1f); 
            animationState = state;
            isFinish = true;
        }
        
        /// <summary>
        /// The velocity of this character
        /// </summary>
        public virtual Vector2 Velocity { get; set; }

        /// <summary>
        /// The velocity on the most recent frame.
        /// </summary>
        public virtual Vector2 PreviousVelocity { get; set; }

        /// <summary>
        /// The character state of this character
        /// </summary>
        public virtual CharacterState State { get; set; }
        

        public virtual int LastFacedDirection
        {
            // A stored 0 is reported as 1, so callers always get either -1 or 1.
            get { return currentFacingDirection != 0 ? currentFacingDirection : 1; }
            set { currentFacingDirection = value; }
        }

        public virtual Vector3 RightSidesPosition
        {
            get
            {
                // The point sits ahead of the unit on its facing side. For example, sideWidth 0.5,
                // sideHeight 1 and facing -1 give position + (-0.5, 1, 0).
                return transform.position + new Vector3(LastFacedDirection * sideWidth, sideHeight, 0f);
            }
        }

        public virtual bool Grounded
        {
            get { return grounded; }
        }

        /// <summary>
        /// Gets the layer that confirmed grounded last frame
        /// </summary>
        public virtual int GroundLayer { get; protected set; }

        /// <summary>
        /// Gets the amount of Gravity which is applied while not grounded
        /// </summary>
        public virtual float Gravity
        {
            get { return customGravity; }
        }
        
        /// <summary>
        /// Gets the current top-level movement in control
        /// </summary>
        public virtual Movement CurrentMovement
        {
            get { return activeMovement; }
        }

        /// <summary>
        /// The amount of friction applied by the ground
        /// </summary>
        public virtual float Friction { get; set; }
        
        /// <summary>
        /// The absolute Transform of the current target
        /// </summary>
        public virtual Transform CurrentTargetTransform
        {
            get
            {
                if(currentTarget == null)
                    return null;

                return currentTarget.transform;
            }
        }
        
        /// <summary>
        /// The Mob that this mob is currently targeting
        /// </summary>
        public virtual Character CurrentTarget
        {
            get {return currentTarget;}
        }

        /// <summary>
        /// Gets the id of the character
        /// </summary>
        public virtual string CharacterId { get; set; }
        
        /// <summary>
        /// Gets the type of the character
        /// </summary>
        public virtual CharacterType CharacterType { get; set; }

        public virtual float DefenceValue { get; set; }

        public virtual float AttackValue { get; set; }

        public virtual CharacterData CharacterData{get;set;}

       
        
        public virtual AnimationBridge AnimationBridge { get; set; }
        
        public virtual AnimationBridgeForAnimator AnimationBridgeForAnimator { get; set; }

        public virtual Animator animator { get; set; }

        /// <summary>
        /// The sorting order of this character
        /// </summary>
        public virtual int SortingOrder { get; set; }
        
        public virtual bool  isSlowTime{ get; set; }

        public MonsterData MonsterInfo
        {
           get { return monsterInfo; }
           set { monsterInfo = value; }
        }
        
        public int  GetWeaponIndex()
        {
            
            return changeMovement.WeaponIndex;
        }

        
        
        #endregion
        


        #region Unity User Callbacks
        private void Start()
        {
          
        }

        private void OnEnable()
		{
		}

		void OnDisable()
		{
		}

        private void Update()
        {
            // The AI re-decides when its timer elapses. Sense is only asked when the timer has not
            // elapsed. DoUpdate runs every frame for all units.
            if (ai != null)
            {

                if (ai.UpdateTimer())
                {
                    State = ai.Decide();
                }
                else if (ai.Sense())
                {
                  
                    State = ai.Decide();
                }
            }
            
            DoUpdate();

            
        }
        #endregion


        #region Private and Protected API


        /// <summary>
        /// This must run before the first Update, because TransitionMovementControl loops over
        /// movements, which only InitMovement fills.
        /// </summary>
        public virtual void Initialize(CharacterType characterType, string characterId)
        {
            CharacterType = characterType;
            
            CharacterId = characterId;

            InitMovement();
        }
        
        protected virtual void InitMovement()
        {

            ai = GetComponent<AI>();

            if (ai != null)
            {
               
               
                // An AI unit needs an entry for its CharacterId here. A missing key throws before
                // ai.Init runs.
                MonsterInfo = GameData.Instance.monsterDataDictionary[CharacterId];

                ai.Init(this);
            
                // AI units swap to OpponentInput. Player units keep the input assigned in the
                // inspector.
                input = GetComponent<OpponentInput>();
            }
            else
            {
               
                feetLegth = rootPos.position.y - feetPos.position.y;

                // Only non-AI units get health set here, at 100 of 100.
                MaxBlood = 100f;

                Blood = 100f;
                
               
            }
               animator = GetComponentInChildren<Animator>();
            playerController = GetComponent<PlayerController>();
            //get the ref to THIS transform, saving time on grabbing it later
            myTransform = transform;
            
            //get movements from the local components
            movements = GetComponentsInChildren<Movement>();
            // Each role takes the first matching movement in GetComponentsInChildren order, and
            // the default attack must also be enabled. Every movement gets Init(this), whether or
            // not it took a role.
            for (int i = 0; i < movements.Length; i++)
            {
                //if the movement is of the Attacks type, and its enabled, then it is added as a default attack
                if (movements[i] is Attacks && attacks == null && movements[i].enabled)
                    attacks = (Attacks) movements[i];
              

                //if the movement is of the Death type, the first movement of that type, then it is added as the default death
                if (movements[i] is DeathMovement && deathMovement==null )
                {
                    deathMovement = movements[i];

                }

                
                //if the movement is of the GroundMovement type, the first movement of that type, then it is added as a default ground
                if (movements[i] is GroundMovement && groundMovement == null)
                    groundMovement = (GroundMovement)movements[i];

                //if the movement is of the AirMovement type, the first movement of that type, then it is added as a default air
                if (movements[i] is AirMovement && airMovement == null)
                    airMovement = movements[i];
                //if the movement is of the DamageMovement type, the first movement of that type, then it is added as a default hit
                if (movements[i] is DamageMovement && damageMovement==null )
                {
                    damageMovement = (DamageMovement)movements[i];

                }

                //Allow the Movement to Initialize with its Owner
                movements[i].Init(this);
            }

           

            gunManager =GetComponentInChildren<GunManager>();

            // These child names must match the prefab's hierarchy.
            head = transform.FindDeepChild("tou");
            body = transform.FindDeepChild("up");

            walkListen = transform.FindDeepChild("WalkListen");
            walkHead = transform.FindDeepChild("WalkHead");
            walkBody = transform.FindDeepChild("WalkBody");
            changeMovement = GetComponent<ChangeGunMovement>();

            //construct a feet collider if the character can fall
            if (characterCanFall)
            {
                footCollider = new NoAllocationRaycast();
                footCollider.Mob = this;
                footCollider.RaycastType = MyRaycastType.FOOT;
                footCollider.Extent = new Vector3(feetWidth, feetHeight);
                footCollider.Transform = transform;
                footCollider.LayerMask = geometryLayerMask;
                footCollider.LookAhead = groundedLookAhead;
                footCollider.mainCharcter = this;
            }

            // The right cast extends by +sideWidth and the left by -sideWidth. Both use a fixed
            // 0.05 look-ahead.
            if(detectSideCollisions)
			{
				rightSideCollider = new NoAllocationRaycast();
				rightSideCollider.Mob = this;
				rightSideCollider.RaycastType = MyRaycastType.SIDE_RIGHT;
				rightSideCollider.Extent = new Vector3(sideWidth, 0);
				rightSideCollider.Transform = this.transform;
				rightSideCollider.LayerMask = sideLayerMask;
				rightSideCollider.LookAhead = 0.05f;


				leftSideCollider = new NoAllocationRaycast();
				leftSideCollider.Mob = this;
				leftSideCollider.RaycastType = MyRaycastType.SIDE_LEFT;
				leftSideCollider.Extent = new Vector3(0 - sideWidth, 0);
				leftSideCollider.Transform = this.transform;
				leftSideCollider.LayerMask = sideLayerMask;
				leftSideCollider.LookAhead = 0.05f;
			}

            activeAttack = null;

            animationEventArgs = new AnimationEventArgs(AnimationState.NONE, AnimationState.NONE);
            damageEventArgs = new DamageInfoEventArgs();

            // Sets the starting facing without raising SwitchFaceDireciton, so mirrored visuals
            // are not updated here.
            currentFacingDirection = startFacingDirection;



        }

        /// <summary>
        /// The method that updates the mob
        /// </summary>
        protected virtual void DoUpdate()
        {
            //hold the velocity so we can check in the future how past events have acted upon the velocity
            PreviousVelocity = Velocity;
                // Order matters: control is chosen first, using last frame's grounded value, then
                // feet collisions and gravity update it. Only after that does the active movement
                // move and supply the animation state.
                this.TransitionMovementControl();
            if (characterCanFall)
            {
                DoFeetCollisions();
            }

            


            if (detectSideCollisions)
            {

                ApplySideCollisions();
            }

            if (pushDistance > 0)
                DoPush();

            

            if (activeMovement != null)
            {
                
                activeMovement.DoMove();
                animationPriority    = activeMovement.AnimationPriority;
                // Setting the property raises ChangeAnimationState only when the state actually
                // differs.
                AnimationState = activeMovement.AnimationState;
            }
        }


        /// <summary>
        /// Attacks are tracked in activeAttack, separately from activeMovement, so an attack in
        /// progress does not stop ground or air movement from running.
        /// </summary>
        protected virtual void TransitionMovementControl()
        {
            //If any Attack movement wants control, give it control and bail out of the method
            for(int j=0;j<movements.Length;j++)
            {
                // Only the first enabled Attacks that wants to attack starts, and only while no
                // attack is active. Reset runs first, setting State to Default and re-enabling the
                // hurtbox.
                if (movements[j].enabled && movements[j] is Attacks&& activeAttack==null  && ((Attacks)movements[j]).WantsAttack() )
                {
                 
           
                    Reset();
                    ((Attacks)movements[j]).Attack();

                    if (activeMovement != movements[j])
                    {
                        if (activeAttack != null)
                            activeAttack.LosingControl();
                        movements[j].GainingControl();
                        activeAttack = movements[j];
                    }

                    break;
                }
            }
            //See if the current ActiveMovement wants to maintain control. If it does, go with it!
            if(activeMovement != null && activeMovement.enabled && activeMovement.ForceMaintainControl())
                    return;
            for(int i=0;i< movements.Length;i++)
            {

                //make sure movements[i] is not Attack
                if (movements[i].WantsControl()&&!(movements[i] is Attacks))
                {
                    // The first non-attack movement wanting control takes over when there is no
                    // active movement, or when it differs from the active one and that one's
                    // LosingControl() returns false. In every case the method returns here,
                    // skipping the ground and air fallback below.
                    if (activeMovement == null || activeMovement != movements[i] && !activeMovement.LosingControl())
                    {

                        movements[i].GainingControl();
                        activeMovement = movements[i];
                    }
                   
                    return;
                }
            }

            //This means that no other movement wants control and if there is no active movement,
            //we should activate the Ground Movement
            if(activeMovement == null)
            {
                // AI units always fall back to ground movement, whether or not they are grounded.
                if (ai != null)
                {
                    groundMovement.GainingControl();
                    activeMovement = groundMovement;
                    State = CharacterState.Ground;
                   
                
                }
                else
                {
                    // This fallback runs only while activeMovement is null. After that, any swap
                    // between ground and air must come from a movement's WantsControl.
                    if (grounded)
                    {
                        if (activeMovement == groundMovement)
                            return;

                        if (activeMovement != null)
                            activeMovement.LosingControl();

                        groundMovement.GainingControl();
                        activeMovement = groundMovement;
                        State = CharacterState.Ground;
                    }
                    else
                    {
                        if (activeMovement == airMovement)
                            return;

                        if (activeMovement != null)
                            activeMovement.LosingControl();

                        airMovement.GainingControl();
                        activeMovement = airMovement;
                        State = CharacterState.Air;
                    }
                }
            }
        }

        /// <summary>
        /// The method responsible for handling foot collisions and gravity
        /// Override this method to define your own custom behavior for feet collisions and gravity
        /// </summary>
        protected virtual void DoFeetCollisions()
        {
            if (characterCanFall)
            {
                ApplyFeetCollisions();

                if (!grounded)
                    ApplyGravity();
            }
        }

        /// <summary>
        /// Switches the scale of this character to reflect a switch in LEFT/RIGHT direction
        /// </summary>
        public virtual void SwitchDirection()
        {
            // The facing value flips even when dead. In that case, movements and listeners are not
            // told.
            currentFacingDirection *= -1;

            if(State == CharacterState.Dead || movements == null)
                return;
            
            for (int i = 0; i < movements.Length; i++)
            {
                movements[i].SwitchDirection();
                
            }

            OnSwitchDirection();
        }
        
        /// <summary>
        /// Resets the mob to its right and proper state. Ready to go once more
        /// </summary>
        public virtual void Reset()
        {
            //set the root state to the Default state
            State = CharacterState.Default;

            //enable the hurtbox again if there *is* one to re-enable
            CharacterHurtBox cb = gameObject.GetComponentInChildren<CharacterHurtBox>();
            // Only the first CharacterHurtBox found in children is re-enabled.
            if(cb != null && cb.GetComponent<Collider2D>() !=null)
            {
                cb.GetComponent<Collider2D>().enabled = true;
            }
        }
        
        /// <summary>
        /// Tells the character that it is finished attacking
        /// </summary>
        public virtual void FinishedAttack()
        {
            // Clearing this lets TransitionMovementControl start a new attack on a later frame.
            activeAttack = null;
        }
        
        /// <summary>
        /// Heals the character
        /// </summary>
        /// <param name="amount">The amount to augment the health by.</param>
        public virtual void Heal(int amount)
        {
        }

        public virtual void Damage(DamageInfo info, float damageAmount)
        {
    
            // The AI is told about every hit, including hits after Blood has reached zero.
            if(ai!=null){
                ai.Damaged(info);
            }

            // Damage subtracts only while Blood is above zero, so Kill runs on the hit that
            // crosses zero. Blood can go negative: 10 minus 25 leaves -15.
            if (Blood > 0)
            {
                Blood -= damageAmount;
                damageEventArgs.UpdateDamageInfoEventArgs(info);
                if (DamagedEvent != null)
                    DamagedEvent(this, damageEventArgs);
                if (ai != null)
                {
                    FightSceneView.Instance.EnemyBloodDisplay(this);
                    
                }

                if (Blood <= 0)
                {
                    if (ai != null)
                    {         
                        // AI units must carry an OpponentDeathMovement on the same GameObject,
                        // otherwise this throws before Kill.
                        this.gameObject.GetComponent<OpponentDeathMovement>().damageInfo = info;
                        this.gameObject.GetComponent<OpponentDeathMovement>().Dead(info);

         
                    }
                    Kill(info);
                }
            }
          
        }
       
        
        /// <summary>
        /// AI deaths post MonsterKilled and player deaths post GameLose. Nothing here blocks repeat
        /// calls, so every call posts again and re-raises DeadEvent with null args.
        /// </summary>
        public virtual void Kill(DamageInfo info)
        {
   
             if (ai != null)
             {
                 ai.Killed(info);
                Singleton<XJEventManager>.Instance.PostNotification("MonsterKilled", this, null);
             }

             else
             {
                Singleton<XJEventManager>.Instance.PostNotification("GameLose", this, null);
             }

            if (DeadEvent != null)
            {

                DeadEvent(this, null);
                Debugx.Log("gamelose");
            }


        }

        /// <summary>
        /// Translate the mob in the SCREEN coordinate space
        /// </summary>
        /// <param name="x">The amount of horizontal translation</param>
        /// <param name="y">The amount of vertical translation</param>
        /// <param name="applyYTransformsInWorldSpace">If true, the vertical translation will be applied in World space</param>
        public virtual void Translate(float x, float y, bool applyYTransformsInWorldSpace)
        {
            if (applyYTransformsInWorldSpace)
            {
                // The vertical step uses world up, so rotation does not tilt it. The horizontal
                // step follows the unit's own axes.
                this.myTransform.Translate(0, y, 0, Space.World);
                this.myTransform.Translate(x, 0, 0, Space.Self);
            }
            else
            {
                this.myTransform.Translate(x, y, 0, Space.Self);
            }
           
        }
        
        /// <summary>
        /// Adds the specified velocity to the current velocity
        /// </summary>
        /// <param name="x">the x component of velocity, or 0 if not modified</param>
        /// <param name="y">The y component of velocity, or 0 if not modified</param>
        public virtual void AddVelocity(float x, float y)
        {
            this.Velocity = new Vector2(Velocity.x + x, Velocity.y + y);
            
            //bind the velocity to the terminal velocity of the vertical axis if it is a potentially illegal value
            if(Velocity.y < this.terminalVelocity)
                this.Velocity = new Vector2(Velocity.x, terminalVelocity);
        }

        /// <summary>
        /// Sets the horizontal velocity of this character
        /// </summary>
        /// <param name="x">The float to replace the horizontal velocity (in units per second)</param>
        public virtual void SetVelocityX(float x)
        {
            this.Velocity = new Vector2(x, Velocity.y);
        }

        /// <summary>
        /// Sets the vertical velocity of this character
        /// </summary>
        /// <param name="y">The float to replace the vertical velocity (in units per second)</param>
        public virtual void SetVelocityY(float y)
        {
            this.Velocity = new Vector2(Velocity.x, y);
            
            //bind the velocity to the terminal velocity of the vertical axis if it is a potentially illegal value
            if(Velocity.y < this.terminalVelocity)
                this.Velocity = new Vector2(Velocity.x, this.terminalVelocity);
        }
        
        /// <summary>
        /// Adds the animation state to the mob as the new animation state
        /// </summary>
        /// <param name="state">The state to set the animation state to</param>
        public virtual void AddAnimationState(AnimationState state)
        {
            this.AnimationState = state;
        }
        
        /// <summary>
        /// Applies gravity to the mob
        /// </summary>
        public virtual void ApplyGravity()
        {

            //make sure we don't apply gravity if the mob is jumping and hasn't crested yet
            AirMovementJump airMovementJump = GetComponent<AirMovementJump>();
            // Gravity is skipped entirely, with no vertical translation, while a jump's hold phase
            // is unfinished.
            if (this.CurrentMovement is AirMovementJump && airMovementJump != null && !airMovementJump.isJumpStayFinish)
            {
               return;
            }
            // Example: frame time 0.02 and gravity -15 add -0.3 per frame, reaching the -15 cap
            // after 50 frames from rest.
            this.AddVelocity(0, TimeManager.FrameTime * customGravity);
            
            //Clamp the velocity to the downward terminal velocity
            if(this.Velocity.y < this.terminalVelocity)
                this.SetVelocityY(terminalVelocity);
            
            // Vertical velocity moves the unit only here, which is only called while airborne.
            // When grounded, Velocity.y does not translate it.
            this.Translate(0, this.Velocity.y * TimeManager.FrameTime, false);
        }

        /// <summary>
        /// Applies feet collisions to the mob
        /// </summary>
        public virtual void ApplyFeetCollisions()
        {
            
            var returnFraction = 0f;
            var minObstacle = float.MaxValue;
            
            // GroundLayer stays -1 on any frame the unit is not grounded.
            this.GroundLayer = -1;
            
            this.grounded = false;
            

            var hit = footCollider.GetRaycastHit();
            

            //We hit a new object, we need to re-evaluate our colliding object
            if(hit.collider != null)
            {
                //The fraction relating Mobs to obstacles, relative to the Ray length
                var fraction = hit.fraction * (footCollider.Length + footCollider.LookAhead) - footCollider.Length;

                //find the closest object we are colliding with
                if(fraction < returnFraction)
                {
                    returnFraction = fraction;
                }
                
                // A hit counts as ground when it lies within groundedLookAhead past the feet.
                if(fraction <= this.groundedLookAhead)
                {
                    this.grounded = true;
                    
                    //find the minObstacle we are colliding with
                    if(fraction < minObstacle)
                    {
                        minObstacle = fraction;
                    }
                    
                    this.GroundLayer = hit.collider.gameObject.layer;
                }
            }
            if (grounded)
            {
               // Only downward or zero speed is cleared on contact, so upward speed still lets a
               // jump leave the ground.
               if (Velocity.y <= 0)
               {
                   SetVelocityY(0);
               }
            }
            // Overlap is pushed out by half per frame. An overlap of 0.1 moves the unit up 0.05,
            // so deep overlaps resolve over several frames.
            if (returnFraction < 0)
            {
                this.Translate(0, -returnFraction / 2, false);
                
                if(this.Velocity.y < 0)
                    this.SetVelocityY(0);
            }
            else if (this.grounded && this.activeMovement.ShouldSnapToGround)
			{
				
				// Snapping happens only when there is no overlap. Example: ground 0.1 below the
				// feet moves the unit down 0.1 in world space.
				this.Translate(0, -minObstacle, true);
			}

					
        }
        
        /// <summary>
        /// Applies the side collisions to the mob
        /// </summary>
        public virtual void ApplySideCollisions()
        {
        }
        
        /// <summary>
        /// Pushes the character in a certain direction
        /// </summary>
        /// <param name="distance">The distance to push the character</param>
        /// <param name="time">The time in seconds over which to cover the distance</param>
        /// <param name="direction">The direction to push the character, 1 for right or -1 for left</param>
        public void PushCharacter(float distance, float time, int direction)
        {
            this.pushDistance = distance;
            // Example: distance 2, time 0.5 and direction -1 give -4 units per second. Time must
            // be above zero.
            this.pushSpeed =  direction * distance / time;
        }
        
        /// <summary>
        /// Called when the Character needs to be pushed 
        /// </summary>
        private void DoPush()
        {
            var shiftAmount = (this.pushSpeed * TimeManager.FrameTime);
            Translate(shiftAmount, 0, false);
            
            // The remaining distance counts down by the absolute step, regardless of direction.
            this.pushDistance -= Mathf.Abs(shiftAmount);
        }
        #endregion


        #region Interface Impl

       
        /// <summary>
        /// Owned guns are stored in the shared CustomData as the string of 1000 + GunIndex, so
        /// GunIndex 3 is stored as "1003". The ammo checks cast Attacks to GunAttacks and need
        /// GroundMovementDigital on this object.
        /// </summary>
        public virtual void UseItem(ItemData itemData)
        {
            ChangeGunMovement changeGun = GetComponent<ChangeGunMovement>();
            //if Item Type is Gun
            switch (itemData.ItemObjectType)
            {
                case ItemType.Gun:
                    //1.if the character already has the picked up gun, then we add bullets
                    if(CustomData.Instance.dataUnion.currWeapon.Contains(string.Empty + (1000 + itemData.GunIndex)))
                    {
                        if (changeGun != null)
                        {
                            changeGun.AddBullet(itemData.GunIndex,itemData.BulletNum);
                            //if gun's bullet is 0,and pick up the gun ,than auto change gun
                            if (((GunAttacks)Attacks).CurrBulletNum == 0)
                            {
                                GetComponent<GroundMovementDigital>().isWillChangeBullet = true;
                            
                            }
                        }
                    }
                    //2.if current character does not have this gun
                    else
                    {
                        
                        CustomData.Instance.dataUnion.currWeapon.Add(string.Empty + (1000 + itemData.GunIndex));
                        
                        // The list is kept in the order CustomFunc.Sort produces after each new
                        // gun.
                        CustomFunc.Sort(CustomData.Instance.dataUnion.currWeapon);
                        
                        //if picking up's gun index is greater than current gun index,than current character automatically changes to the picked up gun
                        if (1000 + itemData.GunIndex > int.Parse(this.Attacks.AttackData.Id) )
                        {
                            

                            gameObject.GetComponent<ChangeGunMovement>().PickUpWeapon(itemData.GunIndex);
                            
                        }
                    }
                    // The pickup sound plays for both new and already owned guns.
                    AudioManager.Instance.PlayTone("PickUpGun");
                   
                    break;
                //if Item Type is BulletNum, than add the bullets to the same gun    
                case ItemType.BulletNum:
                    
                    if (changeGun != null)
                    {
                        changeGun.AddBullet(itemData.GunIndex,itemData.BulletNum);
                        
                            //if gun's bullet is 0,and pick up the gun ,than auto change gun
                            if (((GunAttacks)Attacks).CurrBulletNum == 0)
                            {
                                GetComponent<GroundMovementDigital>().isWillChangeBullet = true;

                            }
                    }
                    AudioManager.Instance.PlayTone("PickUpGun");
                   
                    break;
                //if Item Type is Health,than the current character adds health 
                case ItemType.Health:
                    this.AddBlood(itemData.Health);
                    break;
               

            }
            
        }

        public virtual void AddBlood(float health)
        {
            
            // Health stays within 0 to MaxBlood. For example, 90 + 25 with a max of 100 gives 100,
            // and a negative Blood is raised to at least 0.
            Blood = Mathf.Clamp(Blood + health, 0, MaxBlood);
        }
        
        public virtual void AddBullet(){
            
            
        }
       
        #endregion

     

    }
    
}
