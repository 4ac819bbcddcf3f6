/*
 * One shop row for buying ammunition for a single weapon slot. Init reads the price, pack size and
 * cap from the attack data and wires the confirm button. The button adds one pack to the shared
 * ShopView tallies of pending bullets and gold. UpdateText checks whether another pack still fits
 * both the cap and the player's gold, and sets the button and banner to match.
 */
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;

public class BulletBuyer : MonoBehaviour
{
    public int weaponIndex;
    public Button confirm;
    public Text valueText, bulletCountText, currentBulletCountText;
    public Image iconGun;
    public GameObject hightLight;
    public GameObject banner;
    public int bulletCount;
    public int value;
    public int maxBroughtValue;

    public void Init()
    {
        // Attack data is offset by one from weaponIndex, so slot 0 reads entry 1.
        bulletCount = GameData.Instance.attackDataList[weaponIndex + 1].ProduceBulletNum;
        value = (int)GameData.Instance.attackDataList[weaponIndex + 1].Coin;
        maxBroughtValue = GameData.Instance.attackDataList[weaponIndex + 1].MaxBulletNum;
        valueText.text = string.Empty + value;
        bulletCountText.text = string.Empty + bulletCount;
        iconGun.sprite=ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionList[0].spriteList[weaponIndex];
        iconGun.SetNativeSize();
        confirm.onClick.AddListener(() =>
        {
            // Gold is checked against everything already pending in the shop plus this pack. The
            // player's Gold is not deducted here; only currentSpendGold grows.
            if (GameData.Instance.profileList[0].Gold >= ShopView.Instance.currentSpendGold + value)
            {
                if (maxBroughtValue >= ShopView.Instance.currentBuyBullet[weaponIndex]+ bulletCount)
                {
                    ShopView.Instance.currentBuyBullet[weaponIndex] += bulletCount;
                    ShopView.Instance.currentSpendGold += value;
                    ShopView.Instance.UpdateText();
                    hightLight.SetActive(true);
                }
                else
                {
                    hightLight.SetActive(false);
                }
            }
            else
            {
                Debugx.Log("Out of money");
                ShopView.Instance.UpdateText();
            }
        });
    }

    public void UpdateText()
    {
        hightLight.SetActive(false);
        currentBulletCountText.text = ShopView.Instance.currentBuyBullet[weaponIndex] + string.Empty;
        // Example: with a cap of 90, 60 pending and a pack of 30, 90 >= 90 holds, so the button
        // stays enabled if gold allows; the next pack would fail the cap.
        if (maxBroughtValue >= ShopView.Instance.currentBuyBullet[weaponIndex] + bulletCount && GameData.Instance.profileList[0].Gold >= ShopView.Instance.currentSpendGold + value)
        {
            confirm.interactable = true;
            banner.SetActive(false);
        }
        else
        {
            confirm.interactable = false;
            banner.SetActive(true);
        }
    }
}
