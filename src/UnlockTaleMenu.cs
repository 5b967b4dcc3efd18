/*
 * Menu for unlocking a tale early. Show fills its texts for the stage chosen by typeOfMenu, using
 * the star requirement from starsForOpenStage and the coin price priceOfUnlockStage. Update colors
 * the price by whether it can be paid. While TimerCoins runs, Update also disables the
 * free-candies button and shows its countdown. BT_Buy either spends coins, records the tale and
 * refreshes the stage menu, or opens the shop when coins are short; its free option requests a
 * rewarded video.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnlockTaleMenu : Menu
{
    public Animator ani;
    public Text Header_text;
    public Text Description_text;
    public Text Value1_Description_text;
    public Text Value2_Description_text;
    public Text Bt1_text;
    public Text Bt2_text;
    public Text BT2_count;

    public GameObject paidCoins;
    public Image paidCoinsImage;
    public GameObject freeCoins;

    /// <summary>
    /// Selects which tale this menu unlocks; Stage1 matches none of the text or unlock branches
    /// below.
    /// </summary>
    public Type typeOfMenu;

    public enum Type
    {
        Stage1,
        Stage2,
        Stage3,
        Stage4,
        Stage5
    }

    public override void Show()
    {
        base.Show();
        ManualUpdate();
    }

    void ManualUpdate()
    {
        Header_text.text = "Unlock Tale";

        if(typeOfMenu == Type.Stage2)
        {
            // starsForOpenStage is indexed by stage number minus one: Stage2 reads index 1 and
            // Stage5 reads index 4.
            Description_text.text = "You should collect " + GameManager.instance.starsForOpenStage[1] + " stars to open this tale. Or you can ulock it right now for candies!";
            Value1_Description_text.text = "Unlock the tale \"Junior Revenge\"";
        }
        else if (typeOfMenu == Type.Stage3)
        {
            Description_text.text = "You should collect " + GameManager.instance.starsForOpenStage[2] + " stars to open this tale. Or you can ulock it right now for candies!";
            Value1_Description_text.text = "Unlock the tale \"Junior Returns\"";
        }
        else if (typeOfMenu == Type.Stage4)
        {
            Description_text.text = "You should collect " + GameManager.instance.starsForOpenStage[3] + " stars to open this tale. Or you can ulock it right now for candies!";
            Value1_Description_text.text = "Unlock the tale \"One more Junior\"";
        }
        else if (typeOfMenu == Type.Stage5)
        {
            Description_text.text = "You should collect " + GameManager.instance.starsForOpenStage[4] + " stars to open this tale. Or you can ulock it right now for candies!";
            Value1_Description_text.text = "Unlock the tale \"Challenge\"";
        }

        // The free pack's size comes from GameManager.packOfFreeCoins, while the Bt2 label is
        // reset to "Free"; Update may replace it with the countdown.
        BT2_count.text = GameManager.instance.packOfFreeCoins.ToString();

        Value2_Description_text.text = "Watch Video ad to get free candies";
        Bt1_text.text = GameManager.instance.priceOfUnlockStage.ToString();
        Bt2_text.text = "Free";
    }

    public void BT_Close()
    {
        GameManager.instance.SoundClick();
        // Closing only sets animator state 1; the menu itself is hidden in A_Hide.
        ani.SetInteger("state", 1);
    }

    void Shutter()
    {
       
    }

    void Update()
    {
        // The price shows red when coins are below it, for example 40 coins against a price of 50,
        // and white at or above it.
        if (Progress.Coins >= GameManager.instance.priceOfUnlockStage)
        {
            Bt1_text.color = Color.white;
        }
        else
        {
            Bt1_text.color = Color.red;
        }

        // Update runs every frame, so while the timer is on, the countdown replaces the "Free"
        // label set by ManualUpdate and the button cannot be pressed.
        if(TimerCoins.instance.isEnable)
        {
            Bt2_text.text = TimerCoins.instance.CurrentTimer;
            freeCoins.GetComponent<Button>().interactable = false;
        }
        else
        {
            freeCoins.GetComponent<Button>().interactable = true;
            Bt2_text.text = "Free";
        }
    }

    public void A_Hide()
    {
        // Calls the base Menu.Hide directly.
        base.Hide();
    }

    public void BT_Buy(string value)
    {
        // Only the exact values "tale_buy" and "pack_free" do anything; any other string is
        // ignored.
        if(value == "tale_buy")
        {
            GameManager.instance.SoundClick();
            // Coins are checked again here, so the red price color alone does not block a
            // purchase.
            if (Progress.Coins >= GameManager.instance.priceOfUnlockStage)
            {
                if(typeOfMenu == Type.Stage2)
                {
                    Progress.SetTale(2);
                }
                if (typeOfMenu == Type.Stage3)
                {
                    Progress.SetTale(3);
                }
                if (typeOfMenu == Type.Stage4)
                {
                    Progress.SetTale(4);
                }
                if (typeOfMenu == Type.Stage5)
                {
                    Progress.SetTale(5);
                }

                // The price is taken after the tale is recorded; 120 coins at a price of 100
                // leaves 20.
                Progress.Coins -= GameManager.instance.priceOfUnlockStage;
                // The close animation starts and the stage menu is refreshed so it shows the newly
                // unlocked tale.
                ani.SetInteger("state", 1);

                (MenuManager.instance.stageMenu as StageMenu).ManualUpdate();
            }
            else
            {
                // With too few coins the shop opens on top, and this menu stays open.
                MenuManager.instance.shopMenu.Show();
            }
        }
        if (value == "pack_free")
        {
            GameManager.instance.SoundClick();
            // Nothing is granted here; this only asks AdsManager for the "candies" rewarded video.
            AdsManager.instance.ShowRewardedVideo("candies");
        }
    }
}
