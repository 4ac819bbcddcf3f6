/*
 * Shop screen where bullet buyers build a pending purchase before a fight. InitOnce gives each
 * BulletBuyer its list index and wires start and quit. Starting copies the six counts into the
 * shared bullet info, deducts the pending gold and loads the fight_arena scene.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;

public class ShopViewContext : BaseContext
{
    /// <summary>
    /// Holds the most recently built context, and Quit uses only its type.
    /// </summary>
    public static ShopViewContext publicTypeInstance;

    public ShopViewContext() : base(new UIType("View/HomeScene/ShopView"))
    {
        publicTypeInstance = this;
    }
}

public class ShopView : MyView
{
    public Text fakeGoldText;
    public int currentSpendGold;
    public static ShopView Instance;
    public Button start;
    public List<BulletBuyer> bulletBuyers;
    public Button quit;
    public int[] currentBuyBullet = new int[6];

    private void Awake()
    {
        Instance = this;
        // The first slot starts at 20 and the other five at 0.
        currentBuyBullet[0] = 20;
    }

    public override void InitOnce(BaseContext context)
    {
        base.InitOnce(context);
        for (int i = 0; i < bulletBuyers.Count; i++)
        {
            bulletBuyers[i].weaponIndex = i;
            bulletBuyers[i].Init();
        }
        UpdateText();
        start.onClick.AddListener(ToFightScene);
        quit.onClick.AddListener(Quit);
    }

    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
        currentSpendGold = 0;
    }

    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);
        Destroy(gameObject);
    }

    private void ToFightScene()
    {
        for (int i = 0; i < 6; i++)
        {
            // Index i goes to slot i + 1, so slot 0 of currentBulletNums is left unchanged by this
            // loop.
            CustomData.Instance.dataUnion.bulletInfo.currentBulletNums[i + 1] = currentBuyBullet[i];
        }
        GameData.Instance.profileList[0].Gold -= currentSpendGold;
        CustomData.Instance.dataUnion.currEnterScene = "102";
        Singleton<SMSceneManager>.Instance.LoadScreen("fight_arena");
    }

    private void Quit()
    {
        Type currentType = Singleton<ContextManager>.Instance.PeekOrNull().GetType();
        Type shopType = ShopViewContext.publicTypeInstance.GetType();
        // Pops only when the top context is a ShopViewContext, leaving any other view on the stack
        // alone.
        if (currentType == shopType)
        {
            Singleton<ContextManager>.Instance.Pop();
        }
    }

    public void UpdateText()
    {
        // Shows gold minus the pending spend, e.g. 500 gold with 120 pending shows 380. Profile
        // gold itself changes only in ToFightScene.
        fakeGoldText.text = (GameData.Instance.profileList[0].Gold - currentSpendGold) + string.Empty;
        foreach (BulletBuyer buyer in bulletBuyers)
        {
            buyer.UpdateText();
        }
    }
}
