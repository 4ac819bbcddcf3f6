/*
 * Drives the home screen: on entry it starts the home music, chooses between the reward-video gift
 * button and the hourglass countdown, and hooks clicks that push other view contexts onto the
 * ContextManager. The gift cooldown lives in PlayerPrefs under "stampKey" as the TimeManager
 * timestamp of the last finished video. AdsReward compares it with the TimeDelay of the first
 * global data entry, and Update redraws the countdown each frame while the hourglass is active.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using ZendaRa;
using LitJson;

public class HomeSceneMainView : MyView
{
    public Button modeOne;
    public Button modeTwo;
    public Button giftButton;
    public Button settingButton;
    public GameObject Hourglass;
    public Transform modeOneText;
    public Transform modeTwoText;
    public Text clock_min;
    public Text clock_sec;
    // Use this for initialization.
    public override void InitOnce(BaseContext context)
    {
        base.InitOnce(context);
    }

    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);
        AudioManager.Instance.StopMusic();
    }


    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
        AudioManager.Instance.PlayMusic("HomeSceneView");
        AdsReward();
        Register();
    }

    public void Register()
    {
        modeOne.onClick.AddListener(ModeOne);
        modeTwo.onClick.AddListener(ModeTwo);
        giftButton.onClick.AddListener(WatchVideo);
        settingButton.onClick.AddListener(Setting);
    }

    public string FunctionString()
    {
        return "FunctionString";
    }

    private void Function1()
    {
        Debug.Log("Function1");
    }

    private void OnDisable()
    {
        if (AudioManager.Instance != null)
        {
            AudioManager.Instance.StopMusic();
        }
        
    }

    public override void OnPause(BaseContext context)
    {
        base.OnPause(context);
    }
    public override void OnResume(BaseContext context)
    {
        base.OnResume(context);
        // On resume the scale goes back to one and the cooldown is checked again, because time
        // kept passing while another view was on top.
        transform.localScale = Vector3.one;
        AdsReward();
    }

    private void Function2()
    {
        Debug.Log("Function2");
    }
    private void Function3()
    {
        Debug.Log("Function3");
    }

    public void Shop()
    {
        
    }
    public void Setting()
    {
        Singleton<ContextManager>.Instance.Push(new SettingViewContext());
    }
    public void WatchVideo()
    {
        PluginManager.Instance.ShowRewardAds(AdsFinished);
    }
    public void AdsFinished()
    {
        // The stamp is stored first, so the AdsReward call below sees zero elapsed time and shows
        // the hourglass unless TimeDelay is zero or less.
        PlayerPrefs.SetInt("stampKey", TimeManager.Instance.TimeStamp);
        GameData.Instance.profileList[0].Gold += 1000;
        // Refreshes the gold readout on the child named GoldDisplay after the 1000 gold is added.
        transform.Find("GoldDisplay").GetComponent<GoldPanel>().ChangeDisplay(null, null);
        AdsReward();
    }
    public void RankingButton()
    {
        PluginManager.Instance.ShowLeaderBoard();
    }
    public void ModeOne()
    {
        Singleton<ContextManager>.Instance.Push(new ChapterViewContext());
    }
    public void ModeTwo()
    {
        Singleton<ContextManager>.Instance.Push(new ShopViewContext());
    }

    private void AdsReward()
    {
        int now = TimeManager.Instance.TimeStamp;
        int timeDelay = GameData.Instance.globalDataList[0].TimeDelay;
        if (PlayerPrefs.HasKey("stampKey"))
        {
            // The gift is ready once elapsed time reaches TimeDelay, e.g. a stamp of 1000, now
            // 1300 and TimeDelay 300 show the button.
            if (now - PlayerPrefs.GetInt("stampKey") >= timeDelay)
            {
                Hourglass.transform.gameObject.SetActive(false);
                giftButton.transform.gameObject.SetActive(true);
            }
            else
            {
                giftButton.transform.gameObject.SetActive(false);
                Hourglass.transform.gameObject.SetActive(true);
            }
        }
        else
        {
            // With no stored stamp, no reward video has finished yet, so the gift is offered at
            // once.
            Hourglass.transform.gameObject.SetActive(false);
            giftButton.transform.gameObject.SetActive(true);
        }
    }
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Singleton<ContextManager>.Instance.Push(new QuitGameContext());
        }
        if (Hourglass.activeSelf)
        {
            int now = TimeManager.Instance.TimeStamp;
            int timeDelay = GameData.Instance.globalDataList[0].TimeDelay;
            // Remaining cooldown is TimeDelay minus the time elapsed since the stored stamp.
            int result = timeDelay - (now - PlayerPrefs.GetInt("stampKey"));
            if (result <= 0)
            {
                // The cooldown ran out while this view stayed open: the gift is back.
                AdsReward();
            }
            // Pads minutes and seconds to two digits: a result of 125 shows 02 and 05, and 725
            // shows 12 and 05.
            clock_min.text = result / 60 >= 10 ? (result / 60).ToString() : "0" + result / 60;
            clock_sec.text = result % 60 >= 10 ? ((result) % 60).ToString() : "0" + result % 60;
        }
    }
}
