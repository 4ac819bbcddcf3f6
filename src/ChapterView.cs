/*
 * Builds the chapter-selection screen each time it is entered. CheckBanner walks chapterList and
 * gives each chapter its button sprite and label. It hooks each button to load that chapter's
 * fight scene. It shows or hides the lock and video banners by comparing the first profile's
 * MainMissionProgress with the matching stage Id. The quit button pops the context stack only
 * while this view's context type is on top, and the view destroys its GameObject on exit.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;

public class ChapterViewContext : BaseContext
{
    /// <summary>
    /// Set by the most recent constructor call; Quit uses it only to compare context types.
    /// </summary>
    public static ChapterViewContext publicTypeInstance;

    public ChapterViewContext()
        : base(new UIType("View/HomeScene/ChapterView"))
    {
        publicTypeInstance = this;
    }
}
public class ChapterView : MyView
{
    public Button quit;
    private int quitTime;
    public List<Transform> chapterList = new List<Transform>();

    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
        CheckBanner();
    }

    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);
        Destroy(gameObject);
    }

    public override void InitOnce(BaseContext context)
    {
        base.InitOnce(context);
    }

    public void CheckBanner()
    {
        for (int i = 0; i < chapterList.Count; i++)
        {
            GameObject go = chapterList[i].Find("Confirm").gameObject;
            // The first two chapters get their own sprites from collection 5; every later chapter
            // reuses sprite 2.
            if (i < 2)
            {
                go.GetComponent<Image>().sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionList[5].spriteList[i];
            }
            else
            {
                go.GetComponent<Image>().sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionList[5].spriteList[2];
            }
            chapterList[i].Find("Text").GetComponent<Text>().text = "Chapter" + (1 + i);
            // The calls below with 0 or 1 decide the lock banner's final state.
            CheckLockBanner(chapterList[i], i);
            // Copied so each click handler captures its own chapter index, not the single loop
            // variable shared by every iteration.
            int tempI = i;
            go.GetComponent<Button>().onClick.AddListener(() =>
            {
                // ToFightScene writes currEnterScene again right after this, so the value left
                // behind is "10" followed by the chapter index.
                CustomData.Instance.dataUnion.currEnterScene = GameData.Instance.stageDataList[tempI].Id;
                ToFightScene(tempI);
            });

            // Progress and stage Id are compared as strings. A chapter unlocks once the progress
            // sorts at or after its Id, and unlocked stages with IsAds above 1 also show the video
            // banner.
            if (GameData.Instance.profileList[0].MainMissionProgress.CompareTo(GameData.Instance.stageDataList[i].Id) >= 0)
            {
                CheckLockBanner(chapterList[i], 0);
                if (GameData.Instance.stageDataList[i].IsAds > 1)
                {
                    CheckVedioBanner(chapterList[i], 1);
                }
                else
                {
                    CheckVedioBanner(chapterList[i], 0);
                }

            }
            else
            {
                CheckLockBanner(chapterList[i], 1);
                CheckVedioBanner(chapterList[i], 0);
            }
        }

        quit.onClick.AddListener(Quit);

    }

    /// <summary>
    /// Index 0 hides the video banner. Index 1 shows it and lets a finished rewarded ad hide it
    /// again. Index 2 leaves it untouched.
    /// </summary>
    public void CheckVedioBanner(Transform target, int index)
    {
        GameObject targetGameObj;
        switch (index)
        {
            case 0:
                target.Find("VedioBanner").gameObject.SetActive(false);
                break;
            case 1:
                targetGameObj = target.Find("VedioBanner").gameObject;
                targetGameObj.SetActive(true);
                targetGameObj.GetComponent<Button>().onClick.AddListener(() =>
                {
                    PluginManager.Instance.ShowRewardAds(() =>
                    {
                        VedioFinished(targetGameObj);
                    });
                });
                break;
            case 2:
                break;
        }
    }

    public void CheckLockBanner(Transform target, int index)
    {
        switch (index)
        {
            case 0:
                target.Find("LockBanner").gameObject.SetActive(false);
                break;
            case 1:
                target.Find("LockBanner").gameObject.SetActive(true);
                break;
            case 2:
                break;
        }
    }

    private void ToFightScene(int chapter)
    {
        // Example: chapter 0 loads "fight_1" and records "100" as the entered scene.
        SMSceneManager.Instance.LoadScreen("fight_" + (1 + chapter));
        CustomData.Instance.dataUnion.currEnterScene = "10" + chapter;
    }

    private void Quit()
    {
        // Compares the runtime type of the top context with ChapterViewContext, so the pop happens
        // only while this screen is on top.
        var currentType = ContextManager.Instance.PeekOrNull().GetType();
        var chapterType = ChapterViewContext.publicTypeInstance.GetType();
        if (currentType == chapterType)
        {
            ContextManager.Instance.Pop();
        }
    }

    private void VedioFinished(GameObject target)
    {
        target.SetActive(false);
    }
}
