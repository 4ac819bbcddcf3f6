/*
 * Defines the settings view and the context that names its UI resource path. On Start the view
 * finds its buttons by child path, then wires the sound, music, share, rating, email and back
 * clicks and sets up the no-ads purchase button. While enabled it listens for "iap_event", so a
 * successful purchase of the product under key "9999" disables that button and stops ads. Exiting
 * the view destroys its GameObject.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;

public class SettingViewContext : BaseContext
{
    public SettingViewContext() : base(new UIType("View/HomeScene/SettingView"))
    {
    }
}

public class SettingView : MyView
{
    /// <summary>
    /// Static handle read by the static Success handler. Awake sets it only while it is still null.
    /// </summary>
    public static SettingView instance;
    public Button soundOnOrOff;
    public Button musicOnOrOff;
    public Button sendMessage;
    public Button share;
    public Button myFavourite;
    public ButtonIap noAds;
    public Button backBtn;
    public GameObject musicOff;
    public GameObject soundOff;
    private bool isMusicOn;
    private bool isSoundOn;

    /// <summary>
    /// The setter writes through to AudioManager and shows the child that marks music as off when
    /// the value is false.
    /// </summary>
    public bool IsMusicOn
    {
        get
        {
            return isMusicOn;
        }
        set
        {
            isMusicOn = value;
            AudioManager.Instance.MusicStatus = IsMusicOn;
            musicOff.SetActive(!IsMusicOn);
        }
    }

    /// <summary>
    /// The same write-through as IsMusicOn, applied to sound status and the soundOff marker.
    /// </summary>
    public bool IsSoundOn
    {
        get
        {
            return isSoundOn;
        }
        set
        {
            isSoundOn = value;
            AudioManager.Instance.SoundStatus = IsSoundOn;
            soundOff.SetActive(!IsSoundOn);
        }
    }

    public override void InitOnce(BaseContext context)
    {
        base.InitOnce(context);
    }

    private void Start()
    {
        // GetUIComponent must run first, since InitUIComponent adds listeners to the fields it
        // fills, and any inspector values in those fields are overwritten.
        GetUIComponent();
        InitUIComponent();
    }

    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);
        Destroy(gameObject);
    }

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    private void InitUIComponent()
    {
        backBtn.onClick.AddListener(() =>
        {
            Singleton<ContextManager>.Instance.Pop();
        });
        soundOnOrOff.onClick.AddListener(SoundOnOrOff);
        musicOnOrOff.onClick.AddListener(MusicOnOrOff);
        share.onClick.AddListener(Share);
        myFavourite.onClick.AddListener(Favourite);
        // When ads are already disabled, the purchase button stays non-interactive and is never
        // initialised with a product.
        if (PluginManager.Instance.AdsDisable)
        {
            noAds.GetComponent<Button>().interactable = false;
        }
        else
        {
            noAds.Init(GameData.Instance.iapProductDictionary["9999"]);
            noAds.GetComponent<Button>().interactable = true;
        }
        sendMessage.onClick.AddListener(SendMessages);
        // Music goes through the property and writes the same status back to AudioManager. Sound
        // sets only the field, so the next two statements bring both off markers in line.
        IsMusicOn = AudioManager.Instance.MusicStatus;
        isSoundOn = AudioManager.Instance.SoundStatus;
        soundOff.SetActive(!IsSoundOn);
        musicOff.SetActive(!IsMusicOn);
    }

    private void OnEnable()
    {
        // Subscribed in OnEnable and removed in OnDisable, so purchase results reach this view
        // only while it is enabled.
        Singleton<XJEventManager>.Instance.AddListener("iap_event", Success);
    }

    private void OnDisable()
    {
        Singleton<XJEventManager>.Instance.RemoveListener("iap_event", Success);
    }

    private void SoundOnOrOff()
    {
        // Toggling through the property updates AudioManager and the off marker before the click
        // tone plays.
        IsSoundOn = !IsSoundOn;
        AudioManager.Instance.PlayTone("ButtonClick");
    }

    private void MusicOnOrOff()
    {
        IsMusicOn = !IsMusicOn;
        AudioManager.Instance.PlayTone("ButtonClick");
    }

    private void Share()
    {
        AudioManager.Instance.PlayTone("ButtonClick");
        Utility.Share();
    }

    private void Favourite()
    {
        Utility.RateUs();
    }

    private void SendMessages()
    {
        Utility.SendEmail(ZendaRaData.Instance.pluginManagerConfig.developerEmail);
        AudioManager.Instance.PlayTone("ButtonClick");
    }

    private void GetUIComponent()
    {
        soundOnOrOff = findComponentInChildren<Button>("bg1/bg2/SoundOnOrOff");
        musicOnOrOff = findComponentInChildren<Button>("bg1/bg2/MusicOnOrOff");
        myFavourite = findComponentInChildren<Button>("bg1/bg2/MyFavourite");
        share = findComponentInChildren<Button>("bg1/bg2/Share");
        sendMessage = findComponentInChildren<Button>("bg1/bg2/Message");
        noAds = findComponentInChildren<ButtonIap>("bg1/bg2/NoAds");
        backBtn = findComponentInChildren<Button>("bg1/Back");
        // Each off marker is the first child of its toggle button, so both buttons need at least
        // one child or GetChild throws.
        musicOff = musicOnOrOff.transform.GetChild(0).gameObject;
        soundOff = soundOnOrOff.transform.GetChild(0).gameObject;
    }

    private T findComponentInChildren<T>(string path)
    {
        // The path is relative to this view. A missing child makes Find return null, and the
        // GetComponent call then throws NullReferenceException.
        Transform child = transform.Find(path);
        return child.GetComponent<T>();
    }

    public static void Success(object sender, EventArgs args)
    {
        // The cast expects every "iap_event" to carry IapEventArgs, and any other EventArgs type
        // throws InvalidCastException.
        IapEventArgs iapArgs = (IapEventArgs)args;
        if (iapArgs.Success && iapArgs.iapProductId == GameData.Instance.iapProductDictionary["9999"].Id)
        {
            // The static handler reaches the view through the static instance.
            instance.noAds.GetComponent<Button>().interactable = false;
            PluginManager.Instance.SetDontShowAds();
        }
    }
}
