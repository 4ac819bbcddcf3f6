/*
 * Lose screen for a fight. On entering, it wires the quit button to return home, hides the restart
 * button in the arena scene and requests an interstitial ad. Restart reloads the current scene,
 * but only after a rewarded ad completes.
 */
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;

public class LoseViewContext : BaseContext
{
    public LoseViewContext() :
        base(new UIType("View/FightScene/LoseView"))
    {
    }
}

public class LoseView : MyView
{
    
    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
        // The arena path differs only by hiding the restart button; both paths hook quit to
        // Return.
        if (SMSceneManager.Instance.CurrentScene == "fight_arena")
        {
            Debug.Log("ISEndless");
            transform.Find("Image/Restart").gameObject.SetActive (false);
            transform.Find("Image/Quit").GetComponent<Button>().onClick.AddListener(Return);

        }
        else
        {
            transform.Find("Image/Quit").GetComponent<Button>().onClick.AddListener(Return);

        }
        PluginManager.Instance.RequestInterstitial(AdsPosition.GameMiddle);
    }

    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);
    }



    public override void InitOnce(BaseContext context)
    {
        base.InitOnce(context);

    }

    public void Return()
    {
        SMSceneManager.Instance.LoadScreen("HomeScene");
    }

    public void RestartSuccess()
    {
        SMSceneManager.Instance.LoadScreen(SMSceneManager.Instance.CurrentScene);
    }

    public void Restart()
    {
        // The reload runs inside the ad callback, so nothing happens until the ad finishes.
        PluginManager.Instance.ShowRewardAds(() =>
        {
            RestartSuccess();
        });

    }
}
