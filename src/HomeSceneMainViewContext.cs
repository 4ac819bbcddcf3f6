/*
 * Context naming the home scene's main view resource to load when it is pushed.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using ZendaRa;

public class HomeSceneMainViewContext : BaseContext
{
    public HomeSceneMainViewContext() :
        base(new UIType("View/HomeScene/HomeSceneMainView"))
    {

    }
}
