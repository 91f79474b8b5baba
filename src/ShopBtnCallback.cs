/*
 * Handles the shop buttons: two one-time items, XP, free coin grants and closing. Item purchases
 * read and set the ownership flags in GameManager.Single and take gold through
 * MessageManager.Single. Each purchase spawns a ShopTile message one unit above the origin showing
 * the outcome. ConfigData.BuyThingPrice is indexed by item: 0 for LuZhang, 1 for XiuLi and 2 for
 * XP.
 */
using UnityEngine;

public class ShopBtnCallback : MonoBehaviour
{
    public GameObject ShopObj;
    public tk2dSlicedSprite xiuLiBtn;
    public tk2dSlicedSprite luZhangBtn;
    public GameObject shopTileText;

    void Start()
    {
     
    }

    void Update()
    {
      
    }
    private void PressBuyLuZhangBtn()
    {
        // Checks ownership before gold, so pressing for an owned item only shows the already-have
        // message and charges nothing.
        if (GameManager.Single.IsBuyLuZhang)
        {
            GameObject shopTile = Instantiate(shopTileText, Vector3.zero + Vector3.up, Quaternion.identity) as GameObject;
            ShopTile shopTileComponent = shopTile.GetComponent<ShopTile>();
            shopTileComponent.SetTileChar_alreadyHave(ShopTile.charString.LuZhangChar);
            SoundManager.Single.PlayGameEffect(SoundManager.GameEffectType.ClickBtn);
        }
        else if (GameManager.Single.CurGold >= ConfigData.BuyThingPrice[0])
        {
            // Gold equal to the price is enough: 300 gold against a price of 300 buys the item and
            // leaves 0.
            GameManager.Single.Log("买了买了");
            GameObject shopTile = Instantiate(shopTileText, Vector3.zero + Vector3.up, Quaternion.identity) as GameObject;
            ShopTile shopTileComponent = shopTile.GetComponent<ShopTile>();
            shopTileComponent.SetTileChar_haveEnoughGold(ShopTile.charString.LuZhangChar);
            // The negative amount deducts the price; whitening the button undoes the gray set
            // while the item was not owned.
            MessageManager.Single.AddCurGoldNum_message(-ConfigData.BuyThingPrice[0]);
            luZhangBtn.color = Color.white;
            GameManager.Single.IsBuyLuZhang = true;
            SoundManager.Single.PlayGameEffect(SoundManager.GameEffectType.Buy_Item);
        }
        else
        {
            GameObject shopTile = Instantiate(shopTileText, Vector3.zero + Vector3.up, Quaternion.identity) as GameObject;
            ShopTile shopTileComponent = shopTile.GetComponent<ShopTile>();
            shopTileComponent.SetTileChar_notEnoughGold();
            SoundManager.Single.PlayGameEffect(SoundManager.GameEffectType.ClickBtn);
        }
    }
    private void PressBuyXiuLiBtn()
    {
        if (GameManager.Single.IsBuyXiuLiGong)
        {
            GameManager.Single.Log("xiuli has has has");
            GameObject shopTile = Instantiate(shopTileText, Vector3.zero + Vector3.up, Quaternion.identity) as GameObject;
            ShopTile shopTileComponent = shopTile.GetComponent<ShopTile>();
            shopTileComponent.SetTileChar_alreadyHave(ShopTile.charString.XiuLiChar);
            SoundManager.Single.PlayGameEffect(SoundManager.GameEffectType.ClickBtn);
        }
        else if (GameManager.Single.CurGold >= ConfigData.BuyThingPrice[1])
        {
            // Same three outcomes as PressBuyLuZhangBtn, using price index 1 and the XiuLiGong
            // flag.
            GameManager.Single.Log("xiuli not not not not");
            GameObject shopTile = Instantiate(shopTileText, Vector3.zero + Vector3.up, Quaternion.identity) as GameObject;
            ShopTile shopTileComponent = shopTile.GetComponent<ShopTile>();
            shopTileComponent.SetTileChar_haveEnoughGold(ShopTile.charString.XiuLiChar);
            MessageManager.Single.AddCurGoldNum_message(-ConfigData.BuyThingPrice[1]);
            xiuLiBtn.color = Color.white;
            GameManager.Single.IsBuyXiuLiGong = true;
            SoundManager.Single.PlayGameEffect(SoundManager.GameEffectType.Buy_Item);

        }
        else
        {
            GameObject shopTile = Instantiate(shopTileText, Vector3.zero + Vector3.up, Quaternion.identity) as GameObject;
            ShopTile shopTileComponent = shopTile.GetComponent<ShopTile>();
            shopTileComponent.SetTileChar_notEnoughGold();
            SoundManager.Single.PlayGameEffect(SoundManager.GameEffectType.ClickBtn);
        }   
    }


    private void PressBuyXPBtn()
    {

        // XP has no ownership flag, so it can be bought again whenever gold covers
        // BuyThingPrice[2]; each purchase adds 1000.
        if (GameManager.Single.CurGold >= ConfigData.BuyThingPrice[2])
        {
            GameObject shopTile = Instantiate(shopTileText, Vector3.zero + Vector3.up, Quaternion.identity) as GameObject;
            ShopTile shopTileComponent = shopTile.GetComponent<ShopTile>();
            shopTileComponent.SetTileChar_haveEnoughGold(ShopTile.charString.xepuString);
            MessageManager.Single.AddCurGoldNum_message(-ConfigData.BuyThingPrice[2]);
            MessageManager.Single.AddXPNum_message(1000);
            SoundManager.Single.PlayGameEffect(SoundManager.GameEffectType.Buy_Item);
        }
        else
        {
            GameObject shopTile = Instantiate(shopTileText, Vector3.zero + Vector3.up, Quaternion.identity) as GameObject;
            ShopTile shopTileComponent = shopTile.GetComponent<ShopTile>();
            shopTileComponent.SetTileChar_notEnoughGold();
            SoundManager.Single.PlayGameEffect(SoundManager.GameEffectType.ClickBtn);
        }

    }

    // 以下为免费获得金币按钮
    private void PressBuyCoins01Btn()
    {
        // Coin buttons add a fixed amount with no check or cost: 1000, 3000, 5000 and 10000 for
        // buttons 01 to 04.
        SoundManager.Single.PlayGameEffect(SoundManager.GameEffectType.BuyCoins1000);
        MessageManager.Single.AddCurGoldNum_message(1000);
    }

    private void PressBuyCoins02Btn()
    {
        SoundManager.Single.PlayGameEffect(SoundManager.GameEffectType.BuyCoins3000_5000);
        MessageManager.Single.AddCurGoldNum_message(3000);

    }
    private void PressBuyCoins03Btn()
    {
        SoundManager.Single.PlayGameEffect(SoundManager.GameEffectType.BuyCoins3000_5000);
        MessageManager.Single.AddCurGoldNum_message(5000);
    }
    private void PressBuyCoins04Btn()
    {
        SoundManager.Single.PlayGameEffect(SoundManager.GameEffectType.BuyCoins10000);
        MessageManager.Single.AddCurGoldNum_message(10000);
    }
    private void PressCloseBtnBtn()
    {
        SoundManager.Single.PlayGameEffect(SoundManager.GameEffectType.ClickBtn);
        // Leaves time frozen when the game is lost, so closing the shop does not resume play after
        // a loss.
        if (!GameManager.Single.IsLose)
        {
            Time.timeScale = 1;
        }
        // Looks the door object up by name on each close and stops its animation, then hides the
        // shop by scaling it to zero.
        GameObject openDoor02 = GameObject.Find("OpenDoor02");
        OpenDoor open = openDoor02.GetComponent<OpenDoor>();
        open.StopDoorAni(); 
        ShopObj.transform.localScale = Vector3.zero;
                           
    }
    private void PressGetFreeCoinsBtn()
    {
        SoundManager.Single.PlayGameEffect(SoundManager.GameEffectType.GetFreeCoins);
        // Grants 4000 gold on each press.
        MessageManager.Single.AddCurGoldNum_message(4000);
    }
}
