/*
 * Offers the player a rewarded ad. Confirming shows the ad, and when it finishes the view stores
 * the current timestamp under "stampKey", adds one to the first profile's ad count and pops
 * itself. Cancelling just pops the view. On exit the view destroys its GameObject, so each push
 * builds a fresh one.
 */
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;

public class AdsRewardViewContext : BaseContext
{
    public AdsRewardViewContext() :
        base(new UIType("View/HomeScene/AdsRewardView"))
    {

    }
}

public class AdsRewardView : MyView
{
    Button yes,no;

    public override void InitOnce(BaseContext context)
    {
        base.InitOnce(context);

        yes = transform.Find("bg/Button_confirm").GetComponent<Button>();
        no = transform.Find("bg/Button_cancel").GetComponent<Button>();

        yes.onClick.AddListener(() =>
        {
            PluginManager.Instance.ShowRewardAds(AdsFinshed);
        });

        no.onClick.AddListener(() =>
        {
            ContextManager.Instance.Pop();
        });
    }

    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);
        Destroy(gameObject);
    }

    void AdsFinshed()
    {
        PlayerPrefs.SetInt("stampKey", TimeManager.Instance.TimeStamp);
        GameData.Instance.profileList[0].AdsCount++;
        ContextManager.Instance.Pop();
    }

}
