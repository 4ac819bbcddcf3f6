/*
 * Drives the in-fight HUD. Start publishes the static Instance and then initialises, in order, the
 * weapon buttons, the joystick input and the fight manager. OnEnable subscribes to the GameWin and
 * GameLose events, which push the win or lose view, and starts the scene's music. Update and the
 * two coroutines keep the health, bullet-time and assassination gauges in step with the player
 * components. The UpdateGun overloads and UpdateTargetNum redraw the weapon buttons and their ammo
 * counts. An enemy bar shows the last enemy hit and blinks out after it dies.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using ZendaRa;

using ZendaRa.StrategyGameKit;

public class FightSceneViewContext : BaseContext
{
    public FightSceneViewContext() :
        base(new UIType("View/FightScene/FightSceneView"))
    {
    }
}

public class FightSceneView : BaseView
{
    /// <summary>
    /// Assigned in Start, not Awake, so code in other objects' Awake or OnEnable cannot count on it
    /// pointing at this view yet.
    /// </summary>
    public static FightSceneView Instance;

    public XJText enemyLocalizationText;
    public Jump jump;

    /// <summary>
    /// Weapon-select buttons; the button at position i stands for weapon id 1000 + i in the current
    /// weapon list.
    /// </summary>
    public GameObject[] objs;

    public Button changeWeapon;
    public Image blood;
    public Sprite knifeSprite;
    public Sprite pistolSprite;
    public GameObject shootButton;
    public GameObject enemyBar;
    public Image enemyIcon;
    public Image enemyBlood;
    public Camera MainCamera;
    public Image powerStick, coolDownBulletTime, coolDownAssassinate;
    public Text coolDownAssassinateText, coolDownBulletTimeText;
    public Text endlessKill, endlessKillNum;
    /// <summary>
    /// Whether the next press of changeWeapon or a weapon button shows the weapon buttons; it flips
    /// after every press.
    /// </summary>
    bool toggle = true;

    void Awake()
    {
    }

    public override void InitOnce(BaseContext context)
    {
        base.InitOnce(context);

        // The kill counter is shown only in the arena scene, but it is reset to 0 in every scene.
        if (SMSceneManager.Instance.CurrentScene == "fight_arena")
        {
            endlessKillNum.gameObject.SetActive(true);
            endlessKill.gameObject.SetActive(true);
            endlessKillNum.text = 0 + "";
        }
        else
        {
            endlessKillNum.gameObject.SetActive(false);
            endlessKill.gameObject.SetActive(false);
            endlessKillNum.text = 0 + "";
        }
    }

    void Start()
    {
        Instance = this;
        InitComponent();
        SingleJoyStickInput.Instance.Init();
        FightSceneManager.instance.Init();
    }

    public void BossMusic(int boseType)
    {
        AudioManager.Instance.StopMusic();
        switch (boseType)
        {
            case 1:
                AudioManager.Instance.PlayMusic("BossOne");
                break;
            case 2:
                AudioManager.Instance.PlayMusic("BossTwo");
                break;
        }
    }

    void OnEnable()
    {
        this.AddXJListener("GameWin", GameWin);
        this.AddXJListener("GameLose", GameLose);
        AudioManager.Instance.StopMusic();
        AudioManager.Instance.PlayMusic(SMSceneManager.Instance.CurrentScene);
    }

    void OnDisable()
    {

        this.RemoveXJListener("GameWin", GameWin);
        this.RemoveXJListener("GameLose", GameLose);
        AudioManager.Instance.StopMusic();
    }

    void Update()
    {
        if (FightSceneManager.instance.character != null)
        {
            // Refreshed every frame while a character exists; the fill is the character's Blood
            // over MaxBlood.
            blood.fillAmount = FightSceneManager.instance.character.Blood / FightSceneManager.instance.character.MaxBlood;
        }

    }

    public void InitComponent()
    {
        MainCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
        changeWeapon.onClick.AddListener(() =>
        {
            // Shows or hides the weapon buttons according to toggle and redraws their sprites and
            // counts, then flips toggle.
            OperateObjs(toggle);
            UpdateGun();
            toggle = !toggle;
        });

        for (int i = 0; i < objs.Length; i++)
        {
            objs[i].GetComponent<Button>().onClick.AddListener(() =>
            {
                OperateObjs(toggle);
                toggle = !toggle;
            });
        }

        // Starts with the weapon buttons hidden while toggle is true, so the first press shows
        // them.
        OperateObjs(false);

    }

    public void Reload()
    {
        CustomData.Instance.dataUnion.mainCharacter.GetComponent<PlayerController>().ChangeBullet();
    }



    public void OperateObjs(bool isShow)
    {
        for (int i = 0; i < objs.Length; i++)
        {
            if (isShow == true)
            {
                // Set only when showing. A button can be pressed only if its weapon id is in
                // currWeapon, e.g. "1003" for i = 3.
                objs[i].GetComponent<Button>().interactable = CustomData.Instance.dataUnion.currWeapon.Contains(string.Empty + (1000 + i));
            }
            objs[i].SetActive(isShow);
        }
    }

    public void UpdateCartriage()
    {
        DynamicChangeBulletNum();
    }

    public void Back()
    {
        SMSceneManager.Instance.LoadScreen("HomeScene");
    }


    public void UpdateBullet(int index)
    {
        UpdateTargetNum(index, changeWeapon.gameObject);
    }

    void BulletTime()
    {
        PlayerController playerController = CustomData.Instance.dataUnion.mainCharacter.GetComponent<PlayerController>();
        // During slow time the bar drains as bulletTimer approaches bulletTime.
        powerStick.fillAmount = 1 - (playerController.bulletTimer / playerController.bulletTime);
    }

    void BulletTimeCoolDown()
    {
        PlayerController playerController = CustomData.Instance.dataUnion.mainCharacter.GetComponent<PlayerController>();
        // While recharging, the power bar refills with bulletRestoreTimer and the cooldown overlay
        // shows the complement. The text shows the remaining seconds to one decimal.
        powerStick.fillAmount = (playerController.bulletRestoreTimer / playerController.bulletRestoreTime);
        coolDownBulletTime.fillAmount = 1 - powerStick.fillAmount;
        coolDownBulletTimeText.text = string.Format("{0:N1} ", (playerController.bulletRestoreTime - playerController.bulletRestoreTimer));
    }

    void AssassinateCoolDown()
    {
        AssassinateMovement assassinateMovement = CustomData.Instance.dataUnion.mainCharacter.GetComponent<AssassinateMovement>();
        coolDownAssassinate.fillAmount = 1 - assassinateMovement.assTimer / assassinateMovement.assTime;
        coolDownAssassinateText.text = string.Format("{0:N1} ", (assassinateMovement.assTime - assassinateMovement.assTimer));
    }

    /// <summary>
    /// Refreshes the assassination cooldown overlay every frame while isInCd holds, then clears the
    /// text and the overlay.
    /// </summary>
    public IEnumerator IAssassinateCoolDown()
    {
        AssassinateMovement assassinateMovement = CustomData.Instance.dataUnion.mainCharacter.GetComponent<AssassinateMovement>();
        while (assassinateMovement.isInCd == true)
        {
            AssassinateCoolDown();
            yield return null;
        }
        coolDownAssassinateText.text = string.Empty;
        coolDownAssassinate.fillAmount = 0;
    }

    /// <summary>
    /// Runs in two phases. It first tracks the draining bar while isSlowTime holds, then the
    /// recharge while isStartCollect holds. Only after both does it clear the overlay and refill
    /// the bar.
    /// </summary>
    public IEnumerator IBulletTime()
    {
        Character character = CustomData.Instance.dataUnion.mainCharacter;
        PlayerController playerController = character.GetComponent<PlayerController>();
        coolDownBulletTime.fillAmount = 1f;
        while (character.isSlowTime == true)
        {
            BulletTime();
            yield return null;
        }
        while (playerController.isStartCollect == true)
        {
            BulletTimeCoolDown();
            yield return null;
        }
        coolDownBulletTimeText.text = string.Empty;
        coolDownBulletTime.fillAmount = 0;
        powerStick.fillAmount = 1f;
        StopCoroutine(IBulletTime());
    }

    /// <summary>
    /// Index -1 means no selectable weapon: the change button is disabled and has no sprite, and
    /// the shoot button shows the knife. Index 0 also shows the knife but keeps the change button
    /// active. Indices 1 to 7 show the pistol sprite, and any other index changes nothing.
    /// </summary>
    public void UpdateGun(int index)
    {
        switch (index)
        {
            case -1:
                changeWeapon.interactable = false;
                changeWeapon.GetComponent<Image>().sprite = null;
                shootButton.GetComponent<Image>().sprite = knifeSprite;
                UpdateBullet(index);
                break;
            case 0:
                shootButton.GetComponent<Image>().sprite = knifeSprite;
                changeWeapon.interactable = true;
                changeWeapon.GetComponent<Image>().sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionList[1].spriteList[index];
                UpdateBullet(index);
                break;
            case 1:
            case 2:
            case 3:
            case 4:
            case 5:
            case 6:
            case 7:
                changeWeapon.interactable = true;
                changeWeapon.GetComponent<Image>().sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionList[1].spriteList[index];
                shootButton.GetComponent<Image>().sprite = pistolSprite;
                UpdateBullet(index);
                break;
        }
    }

    public void UpdateGun()
    {
        for (int i = 0; i < objs.Length; i++)
        {
            objs[i].GetComponent<Button>().interactable = CustomData.Instance.dataUnion.currWeapon.Contains(string.Empty + (1000 + i));
            // The selected weapon takes its sprite from collection 1 and the others from
            // collection 2, at the same position.
            if (ChangeGunMovement.Instance.WeaponIndex == i)
            {
                objs[i].GetComponent<Image>().sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionList[1].spriteList[i];
            }
            else
            {
                objs[i].GetComponent<Image>().sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionList[2].spriteList[i];
            }

            UpdateTargetNum(i, objs[i]);
        }
    }

    public void DynamicChangeBulletNum()
    {
        UpdateTargetNum(ChangeGunMovement.Instance.WeaponIndex, changeWeapon.gameObject);
        for (int i = 0; i < objs.Length; i++)
        {
            UpdateTargetNum(i, objs[i]);
        }
    }

    /// <summary>
    /// The text shows loaded bullets and the spare remainder: 8 loaded with a maximum of 30 gives
    /// "8/22". Index 0, indices 7 and up, and weapons missing from currWeapon show empty text.
    /// </summary>
    public void UpdateTargetNum(int index, GameObject target)
    {
        if (index >= 1 && CustomData.Instance.dataUnion.currWeapon.Contains(string.Empty + (1000 + index)))
        {
            if (index < 7)
            {
                GunAttacks ga = ChangeGunMovement.Instance.attackList[index] as GunAttacks;
                target.transform.Find("Text").GetComponent<Text>().text = ga.CurrBulletNum + "/" + (ga.MaxBulletNum - ga.CurrBulletNum);
            }
            else
            {
                target.transform.Find("Text").GetComponent<Text>().text = string.Empty;
            }
        }
        else
        {
            target.transform.Find("Text").GetComponent<Text>().text = string.Empty;
        }

    }

    /// <summary>
    /// Only characters with an ai get the bar. A hit stops any running fade and refreshes the name,
    /// icon and fill. A target with Blood of 0 or below starts the EnemyDied fade.
    /// </summary>
    public void EnemyBloodDisplay(Character target)
    {

        if (target.ai != null)
        {
            enemyBar.SetActive(true);
            enemyIcon.color = Color.white;
            enemyLocalizationText.ChangeLocalizationText(GameData.Instance.monsterDataDictionary[target.CharacterId].Name);
            // Stopped by name, which only matches a coroutine started by name, as EnemyDied is
            // below.
            StopCoroutine("EnemyDied");
            enemyIcon.sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionList[3].
                spriteDictionary[GameData.Instance.monsterDataDictionary[target.CharacterId].ModelId];

            if (target.Blood > 0)
            {
                enemyBlood.fillAmount = target.Blood / target.MaxBlood;
            }
            else
            {
                enemyBlood.fillAmount = 0;
                StartCoroutine("EnemyDied");
            }
        }
    }


    public void PowerDisplay(float currentNum, float maxNum)
    {
        powerStick.fillAmount = currentNum / maxNum;
    }

    /// <summary>
    /// Blinks the icon three times, each half taking 10 frames, then fades it out and hides the
    /// bar. Lerp runs from the current colour with t = j/10 for j from 0 to 9, so each pass comes
    /// very close to the target but never reaches it exactly.
    /// </summary>
    IEnumerator EnemyDied()
    {
        Vector4 colorTemp = enemyIcon.color;
        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < 10; j++)
            {
                colorTemp = Vector4.Lerp(colorTemp, new Vector4(1, 1, 1, 0), j / 10f);
                enemyIcon.color = colorTemp;
                yield return null;
            }

            for (int j = 0; j < 10; j++)
            {
                colorTemp = Vector4.Lerp(colorTemp, new Vector4(1, 1, 1, 1), j / 10f);
                enemyIcon.color = colorTemp;
                yield return null;
            }
        }
        for (int j = 0; j < 10; j++)
        {
            colorTemp = Vector4.Lerp(colorTemp, new Vector4(1, 1, 1, 0), j / 10f);
            enemyIcon.color = colorTemp;
            yield return null;
        }
        enemyLocalizationText.ChangeText(string.Empty);
        enemyBar.SetActive(false);
        StopCoroutine(EnemyDied());
    }

    public void PlayerDisplay()
    {

    }

    public void GameWin(System.Object sender, System.EventArgs args)
    {

        this.PushXJView(new WinViewContext());
    }

    public void GameLose(System.Object sender, System.EventArgs args)
    {
        this.PushXJView(new LoseViewContext());
    }

    /// <summary>
    /// PauseView pauses time itself when it is entered.
    /// </summary>
    public void PauseGame()
    {
        this.PushXJView(new PauseViewContext());
    }

    public void KillDisplay()
    {
        endlessKill.gameObject.SetActive(true);
        endlessKillNum.gameObject.SetActive(true);
        // Shows the counter in any scene once called, using the fight manager's current endless
        // kill count.
        endlessKillNum.text = FightSceneManager.instance.endlessKillNum + "";
    }
}
