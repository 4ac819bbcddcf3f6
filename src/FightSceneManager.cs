/*
 * Runs a fight scene: it spawns the player, sets up starting weapons for the entered scene, and
 * then either watches for a chapter win or runs the endless mode of scene "102". In endless mode,
 * StartEndless fills spawn points up to endlessMaxNum. Each MonsterKilled event then frees the
 * dead monster's point, counts the kill and spawns a possibly stronger replacement at a free
 * point. endlessIndexList holds the occupied point indexes, and each endless monster's object name
 * is its point index. sceneId stays null until Init runs, which keeps Update from declaring a win
 * early.
 */
using DG.Tweening;
using UnityEngine;
using System.Collections;
using ZendaRa;
using System;
using ZendaRa.StrategyGameKit;
using System.Collections.Generic;

public class FightSceneManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the last manager to wake is the one reachable through it.
    /// </summary>
    public static FightSceneManager instance;
    
    Character ragdoll;
    
    public Character character;
    public CameraMove c;
    public Transform playerGeneratePos;
    public Transform[] endlessPos;

    public float endlessInitTime = 1.5f;
    public int endlessMaxNum = 3;//设置最多同时出现的怪物数量
    public bool isEndlessStart;

    /// <summary>
    /// Indexes into endlessPos that currently hold a live endless monster. GetRandForEndless only
    /// hands out indexes not already listed, so no index appears twice.
    /// </summary>
    List<int> endlessIndexList = new List<int>();

    string sceneId;
    bool isWin;

    /// <summary>
    /// Endless difficulty level. Each level raises the spawned monster id above 100 and adds
    /// endlessAddHealth max blood to new monsters.
    /// </summary>
    int endlessLv;
    int endlessAddHealth = 10;
    public int endlessKillNum;
    /// <summary>
    /// Kills since the last level-up, reset to 0 once it reaches endlessKillTarget.
    /// </summary>
    int currEndlessKillTarget;
    int endlessKillTarget;

    /// <summary>
    /// Listeners are added on enable and removed on disable, so a disabled manager gets no kill or
    /// lose events.
    /// </summary>
    void OnEnable()
    {
        Singleton<XJEventManager>.Instance.AddListener("MonsterKilled", this.MonsterKilled);
        Singleton<XJEventManager>.Instance.AddListener("GameLose", this.PlayerKilled);
    }

    void OnDisable()
    {
        Singleton<XJEventManager>.Instance.RemoveListener("MonsterKilled", this.MonsterKilled);
        Singleton<XJEventManager>.Instance.RemoveListener("GameLose", this.PlayerKilled);
    }

    void PlayerKilled(object sender , EventArgs e)
    {
        // Only endless mode keeps a record. A score equal to the stored best is also saved and
        // submitted.
        if (sceneId == "102" && endlessKillNum >= GameData.Instance.profileList[0].EndlessMaxKillNum)
        {
            // Assigning EndlessMaxKillNum makes the profile rewrite its save file at once.
            GameData.Instance.profileList[0].EndlessMaxKillNum = endlessKillNum;

            PluginManager.Instance.SubmitScore(endlessKillNum);
        }
    }

    public void MonsterKilled(object sender, EventArgs args)
    {
        if (sceneId == "102")
        {
            Debugx.Log(endlessKillNum + "  " + GameData.Instance.profileList[0].EndlessMaxKillNum);

            // The sender is the dead monster. Its object name is the spawn index CreateOpponent
            // gave it, so parsing the name frees that spawn point.
            Character c = (Character)sender;
            endlessIndexList.Remove(int.Parse(c.transform.name));

            //击杀数量
            endlessKillNum++;
            currEndlessKillTarget++;

            // Example with endlessMaxNum 3: the third kill resets the counter and raises endlessLv
            // to 1, so this kill's replacement already uses id 101.
            if (currEndlessKillTarget >= endlessKillTarget)
            {
                currEndlessKillTarget = 0;
                endlessLv++;
            }

            int rand = GetRandForEndless();
            endlessIndexList.Add(rand);
            //创建怪物
            int id = 100 + endlessLv;//怪物的id
            // Ids stay between 100 and 111. From level 10 on the id is 110 or 111, and either
            // becomes a random pick of 110 or 111, since the int form of Random.Range excludes its
            // upper bound.
            id = Mathf.Clamp(id, 100, 111);

            if (id == 110 || id == 111)
            {
                id = 110 + UnityEngine.Random.Range(0, 2);
            }

            // One index was removed and one added, so the live count stays where it was.
            CreateOpponent("" + id, endlessPos[rand].position, 0, CharacterType.Opponent, rand);
            
            FightSceneView.Instance.KillDisplay();
        }
    }

    /// <summary>
    /// Retries random indexes until one not in endlessIndexList turns up, so at least one point
    /// must be free when it is called. StartEndless and MonsterKilled keep that true as long as
    /// endlessMaxNum is not above endlessPos.Length.
    /// </summary>
    public int GetRandForEndless()
    {
        int rand = UnityEngine.Random.Range(0, endlessPos.Length);
        while (endlessIndexList.Contains(rand))
        {
            rand = UnityEngine.Random.Range(0, endlessPos.Length);
        }
        return rand;
    }

    public void Update()
    {
        if (isEndlessStart)
        {
            
        }
        // A chapter is won while the player lives, when every wave trigger has spawned (each then
        // destroys itself) and no enemy lives; the win unlocks the next stage.
        if (!isWin && sceneId != null && sceneId != "102" && character.Blood > 0 && FindObjectsOfType<GenerateEnemy>().Length == 0 && !Array.Exists(FindObjectsOfType<Character>(), c => c.ai != null && c.Blood > 0))
        {
            isWin = true;
            // If sceneId is not in the list, FindIndex gives -1 and next becomes 0.
            List<StageData> stages = GameData.Instance.stageDataList;
            int next = stages.FindIndex(s => s.Id == sceneId) + 1;
            Profile profile = GameData.Instance.profileList[0];
            // Progress only moves forward. With progress "100" and next id "101", CompareTo is
            // negative and progress becomes "101", while replaying an older stage leaves it alone.
            // The comparison is between strings, not numbers.
            if (next < stages.Count && profile.MainMissionProgress.CompareTo(stages[next].Id) < 0)
            {
                profile.MainMissionProgress = stages[next].Id;
            }
            // Posted once per scene, because isWin stays true afterwards.
            Singleton<XJEventManager>.Instance.PostNotification("GameWin", this, null);
        }
    }

	void Awake()
	{

        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        // The UI manager is set up before the fight view context is pushed.
        Singleton<UIManager>.Instance.Init();
        Singleton<ContextManager>.Instance.Push(new FightSceneViewContext());
    }
    void GameStart(object sender, System.EventArgs args)
    { 
        Init();
    }
    public void Init()
    {
        // Without playerGeneratePos nothing is set up and sceneId stays null.
        if (playerGeneratePos != null)
        {
            //创建玩家
            CreatePlayer("", playerGeneratePos.position);

            // The weapon list is rebuilt on each Init, so weapons from an earlier run don't carry
            // over.
            CustomData.Instance.dataUnion.currWeapon = new List<string>();
            sceneId = CustomData.Instance.dataUnion.currEnterScene;

            // Stays 1 unless endless mode finds loaded slots. It selects the picked-up gun and the
            // skin's attack animation.
            int firstWeaponIndex = 1;
            string[] weaponIds = GameData.Instance.stageDataDictionary[sceneId].InitWeaponIds;
            // When the first id is "-1", weapon setup is skipped and the default index 1 is used.
            if (weaponIds[0] != "-1")
            {
                if (sceneId == "100" || sceneId == "101")
                {
                    CustomData.Instance.dataUnion.currWeapon.AddRange(GameData.Instance.stageDataDictionary[sceneId].InitWeaponIds);

                    CustomFunc.Sort(CustomData.Instance.dataUnion.currWeapon);
                }

                if (sceneId == "102")
                {
                    BulletInfo bullet = CustomData.Instance.dataUnion.bulletInfo;
                    int[] bullets = bullet.currentBulletNums;

                    List<string> idList = new List<string>();
                    // Components are indexed in the same order as bullet slots, so the character
                    // needs at least bullets.Length GunAttacks components.
                    GunAttacks[] gunAttack = character.GetComponents<GunAttacks>();
                    //首先把马赛克塞进去
                    idList.Add("1000");
                    // Slot 0 is skipped because "1000" is always added. Example: bullets {0, 5, 0,
                    // 12} gives ids "1000", "1001" and "1003", and firstWeaponIndex ends as 3, the
                    // highest loaded slot.
                    for (int i = 1; i < bullets.Length; i++)
                    {
                        if (bullets[i] > 0)
                        {
                            idList.Add("" + (1000 + i));
                            gunAttack[i].InitForEndless(bullets[i]);

                            firstWeaponIndex = i;
                        }
                    }
                    CustomData.Instance.dataUnion.currWeapon.AddRange(idList.ToArray());

                    CustomFunc.Sort(CustomData.Instance.dataUnion.currWeapon);
                }
                
            }

            ChangeGunMovement.Instance.PickUpWeapon(firstWeaponIndex);

            //调用皮肤的初始化枪模
            AnimationBridge animationBridge = character.transform.FindDeepChild("Up").GetComponent<AnimationBridge>();

            if (animationBridge != null)
            {
                animationBridge.skeletonAnimation.AnimationName = "attackgun" + firstWeaponIndex;
                animationBridge.skeletonAnimation2.AnimationName = "attackgun" + firstWeaponIndex;
                animationBridge.skeletonAnimation3.AnimationName = "attackgun" + firstWeaponIndex;
            }

            FightSceneView.Instance.PlayerDisplay();


            //endless模式的怪物刷新
            if (sceneId == "102")
            {
                // The monsters level up once for each full set of them killed.
                endlessKillTarget = endlessMaxNum;
                // Stopping any earlier run first keeps a repeated Init from running two spawn
                // loops.
                StopCoroutine("StartEndless");
                StartCoroutine("StartEndless");
            }
        }
    }

    /// <summary>
    /// After endlessInitTime, spawns monster "100" at free points until endlessMaxNum are live,
    /// then ends. Later spawns come only from MonsterKilled.
    /// </summary>
    public IEnumerator StartEndless()
    {
        yield return new WaitForSeconds(this.endlessInitTime);

        this.isEndlessStart = true;
        while (true)
        {
            int index = GetRandForEndless();
            endlessIndexList.Add(index);
            CreateOpponent("100", endlessPos[index].position, 0, CharacterType.Opponent, index);
            if (endlessIndexList.Count >= endlessMaxNum)
            {
                break;
            }
        }
    }
    void Ragdoll_DeadEvent(object sender, EventArgs e)
    {
        // Spawns a monster between 5 to the left and 4 to the right on x of the dead character,
        // then hooks this same handler on it, so each death chains one more spawn.
        ragdoll = CreateOpponent("" + 100, new Vector3(((Character)sender).transform.position.x + UnityEngine.Random.Range(-5, 5), 0, 0), 0, CharacterType.Opponent);
        ragdoll.DeadEvent += Ragdoll_DeadEvent;
    }

    void CreatePlayer(string characterId, Vector3 position)
    {
        string path = "Player/Player" + 0;
        GameObject obj = Resources.Load("Prefab/Character/" + path) as GameObject;
        GameObject go = GameObject.Instantiate(obj);

        go.transform.localScale = new Vector3(1, 1, 1);

        character = go.GetComponent<Character>();
        character.input = SingleJoyStickInput.Instance;
        c.target = character.transform;

        character.Initialize(CharacterType.Player, "0");
        go.transform.position = position;

        // Stored as mainCharacter so shared data points at the current player.
        CustomData.Instance.dataUnion.mainCharacter = character;
    }

    public Character CreateOpponent(string characterId, Vector3 position, int layer = 0,
        CharacterType type = CharacterType.Opponent,
        int endlessIndex = 0)
    {
        // Throws KeyNotFoundException if characterId has no monster row. The row's ModelId selects
        // the prefab "opponent" + ModelId.
        string modelId = GameData.Instance.monsterDataDictionary[characterId].ModelId;
        GameObject o = Resources.Load("Prefab/Character/opponent/opponent" + modelId) as GameObject;
        GameObject go = GameObject.Instantiate(o);

        go.transform.position = position;

        Character c = go.GetComponent<Character>();
        c.Initialize(type, characterId);

        if (sceneId == "102")
        {
            // The name carries the spawn index so MonsterKilled can free that point.
            go.transform.name = "" + endlessIndex;
        }
        
        if (sceneId == "102")
        {
            // Added after Initialize, then blood is refilled. At endlessLv 2 a monster gets 20
            // more max blood and starts at full blood.
            c.MaxBlood += endlessLv * endlessAddHealth;
            c.Blood = c.MaxBlood;
        }

        return c;
    }
}
