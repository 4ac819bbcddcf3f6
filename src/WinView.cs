/*
 * Win screen for a fight; its lifecycle overrides only defer to the base view, and Return loads
 * the home scene.
 */
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;

public class WinViewContext : BaseContext
{
    public WinViewContext() :
        base(new UIType("View/FightScene/WinView"))
    {
    }
}

public class WinView : MyView
{

    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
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


}
