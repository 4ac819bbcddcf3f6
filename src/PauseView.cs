/*
 * Pause menu for a fight. Entering publishes the static Instance and pauses time, and exiting
 * unpauses and destroys the view. Restart and quit unpause before loading a scene, and quit also
 * requests an interstitial ad. Continue simply pops this view, which runs OnExit and lifts the
 * pause.
 */
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;

public class PauseViewContext : BaseContext
{
    public PauseViewContext() :
        base(new UIType("View/FightScene/PauseView"))
    {
    }
}

public class PauseView : MyView
{
    public Button continue_Button;
    public Button restart_Button;
    public Button quit_Button;
    /// <summary>
    /// Read by QuitGameView to decide whether to restore the time scale.
    /// </summary>
    public static PauseView Instance;


    public override void InitOnce(BaseContext context)
    {
        base.InitOnce(context);
    }

    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
        Instance = this;
        TimeManager.Instance.Pause(true);
    }

    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);
        TimeManager.Instance.UnPause(true);
        Destroy(gameObject);
    }

    public void PauseGame()
    {
    }

    public void RestartGame()
    {
        TimeManager.Instance.UnPause(true);
        SMSceneManager.Instance.LoadScreen(SMSceneManager.Instance.CurrentScene);
    }

    public void QuitGame()
    {
        TimeManager.Instance.UnPause(true);
        PluginManager.Instance.RequestInterstitial(AdsPosition.GameMiddle);
        SMSceneManager.Instance.LoadScreen("HomeScene");

    }

    public void ContinueGame()
    {
        ContextManager.Instance.Pop();
    }
}
