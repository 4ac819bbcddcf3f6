/*
 * Quit-confirmation dialog. InitOnce finds its buttons and texts by path and sets their
 * localization keys. It wires confirm to kill the running process and cancel to pop the view.
 * OnEnter and OnExit show and hide the dialog by toggling its GameObject, which runs OnEnable and
 * OnDisable to freeze and restore Time.timeScale.
 */
using System.Diagnostics;
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;

public class QuitGameContext : BaseContext
{
    public QuitGameContext() :
        base(new UIType("View/HomeScene/QuitGameView"))
    {
    }
}

public class QuitGameView : MyView
{
    public static QuitGameView Instance;

    Button quitYes, quitNo;

    Text describe,quitYesText,quitNoText;

    public override void InitOnce(BaseContext context)
    {
        base.InitOnce(context);

        quitYes = transform.Find("bg/confirm").GetComponent<Button>();
        quitNo = transform.Find("bg/cancel").GetComponent<Button>();
        describe = transform.Find("bg/Title").GetComponent<Text>();


        quitYesText = transform.Find("bg/confirm/Text").GetComponent<Text>();
        quitNoText = transform.Find("bg/cancel/Text").GetComponent<Text>();

        describe.ChangeLocalizationText("67");
        quitYesText.ChangeLocalizationText("92");
        quitNoText.ChangeLocalizationText("49");


        quitYes.onClick.AddListener(() => 
        {
            // Kill ends the process at once, without the engine's normal shutdown.
            Process.GetCurrentProcess().Kill();
          
        });
        quitNo.onClick.AddListener(() => 
        {
            ContextManager.Instance.Pop();
        });
    }

    void OnEnable()
    {
        // Time freezes only when no SMFadeTransition instance exists.
        if (SMFadeTransition.Instance == null)
            Time.timeScale = 0;
        Instance = this;
    }
    void OnDisable()
    {
        // The time scale goes back to 1 only when no PauseView instance is registered, so an
        // active pause stays in place.
        if (PauseView.Instance == null)
        {
            Time.timeScale = 1;
        }
        Instance = null;
    }

    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);

        PluginManager.Instance. RequestInterstitial(AdsPosition.GameMiddle);

        gameObject.SetActive(true);
    }

    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);
        gameObject.SetActive(false);
    }

    public override void OnPause(BaseContext context)
    {
        base.OnPause(context);
    }

    public override void OnResume(BaseContext context)
    {
        base.OnResume(context);

    }

}
