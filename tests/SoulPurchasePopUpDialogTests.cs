/*
 * Exercises the soul purchase pop-up: quantity stepping, cost and stock labels, purchase results,
 * refusals and closing. Listed resets the host, the view index and the runtime data, then installs
 * a player and one merchandise. Open loads the prefab and calls Setup with it. Tests then tap
 * plus, minus, confirm or close and play time, checking labels, soul, remaining stock, dialogs and
 * the current view.
 */
using System;
using ResourcesManager;
using SoftEngine;
using TOS;
using UnityEngine;
using Xunit;

public class SoulPurchasePopUpDialogTests
{
    /// <summary>
    /// Reads through Game.runtimeData each time, so it follows the new user installed by Listed.
    /// </summary>
    static User User { get { return Game.runtimeData.user; } }

    /// <summary>
    /// A fresh player with soul, stamina 10 of 100, multiplay stamina 1 of 5, and one merchandise
    /// at 50 soul.
    /// </summary>
    static Merchandise Listed(RewardType type, int remaining = 10, int soul = 500)
    {
        Host.Clear();
        // Starting at NONE makes any later view switch observable.
        ViewController.currentViewIndex = ViewIndex.NONE;
        Game.runtimeData = new RuntimeData();
        Game.runtimeData.user = new User { soul = soul, currentStamina = 10, maxStamina = 100, currentMultiplayStamina = 1, maxMultiplayStamina = 5 };
        // requireValue "50" is the unit price, so cost is 50 × quantity, e.g. 3 × 50 = 150.
        var merchandise = new Merchandise { merchandiseID = 3, merchandiseTitle = "Water Sprite", merchandiseType = type, merchandiseValue = "{ \"monsterId\": 101 }",
            requireValue = "50", remaining = remaining, canMultiplePurchase = true, listOfItemInThisMerchandise = { "Water Sprite" } };
        Game.runtimeData.merchandises.Add(merchandise);
        return merchandise;
    }

    static SoulPurchasePopUpDialog Open(Merchandise merchandise)
    {
        var popUp = PrefabLoader.Load<SoulPurchasePopUpDialog>(PrefabLoader.ID.SoulPurchasePopUpDialog_Prefab);
        // Setup must run before any button is tapped.
        popUp.Setup(merchandise);
        return popUp;
    }

    static DialogBuilder.Dialog Dialog() { return UnityEngine.Object.FindObjectOfType<DialogBuilder.Dialog>(); }

    [Fact]
    public void MultiPurchaseCard_StepsUpAndBuys_ThenTheRewardCutsceneLeadsToTheSoulShop()
    {
        var merchandise = Listed(RewardType.CARD);
        User.cardIds.Add(7);
        var popUp = Open(merchandise);
        // The remaining label shows stock minus quantity: 10 − 1 = 9.
        Assert.Equal(("Water Sprite", "1", "9", "50"), (popUp.name_TC.Text, popUp.currAmount_TC.Text, popUp.remaining_TC.Text, popUp.cost_TC.Text));

        popUp.plusBtn.Tap();
        popUp.plusBtn.Tap();
        Assert.Equal(("3", "7", "150"), (popUp.currAmount_TC.Text, popUp.remaining_TC.Text, popUp.cost_TC.Text));
        popUp.confirmBtn.Tap();
        // 500 − 150 leaves 350 soul, and stock drops by the 3 bought to 7.
        Assert.Equal((350, 7), (User.soul, merchandise.remaining));
        // Three new card ids follow the existing 7.
        Assert.Equal(new[] { 7, 8, 9, 10 }, User.cardIds);

        // After a second the pop-up is destroyed and the reward cutscene shows. The view only
        // changes to the soul shop after its button is tapped and two more seconds pass.
        Host.Play(1f);
        Assert.True(popUp == null);
        Assert.Equal("You received\nWater Sprite × 3.", UnityEngine.Object.FindObjectOfType<CutsceneAnimationCanvas>().message_TC.Text);
        Assert.Equal(ViewIndex.NONE, ViewController.currentViewIndex);
        UnityEngine.Object.FindObjectOfType<SingleButton>().Tap();
        Host.Play(2f);
        Assert.Equal(ViewIndex.SHOP_SOUL_MENU, ViewController.currentViewIndex);
        Assert.False(ViewController.waiting);
    }

    [Fact]
    public void Quantity_StaysIn1To20CappedByTheStock_AndAStepTheSoulCannotPayIsUndone()
    {
        // Stock 0 still allows a quantity of 1, stock 35 is capped at 20, and stock 7 caps at 7.
        foreach (var (stock, max) in new[] { (0, 1), (35, 20), (7, 7) })
        {
            var popUp = Open(Listed(RewardType.CARD, stock, 5000));
            // Minus at 1 stays at 1.
            popUp.minusBtn.Tap();
            Assert.Equal("1", popUp.currAmount_TC.Text);
            for (int i = 0; i < 25; i++)
                popUp.plusBtn.Tap();
            Assert.Equal(max.ToString(), popUp.currAmount_TC.Text);
        }

        // With 120 soul, quantity 3 would cost 150, so the second plus is undone and leaves 2 at
        // 100.
        var poor = Open(Listed(RewardType.CARD, soul: 120));
        poor.plusBtn.Tap();
        poor.plusBtn.Tap();
        Assert.Equal(("2", "100"), (poor.currAmount_TC.Text, poor.cost_TC.Text));

        // With 40 soul not even one unit (50) is affordable, yet the quantity stays 1 after both
        // minus and plus.
        var broke = Open(Listed(RewardType.CARD, 1, 40));
        broke.minusBtn.Tap();
        string afterMinus = broke.currAmount_TC.Text;
        broke.plusBtn.Tap();
        Assert.Equal(("1", "1"), (afterMinus, broke.currAmount_TC.Text));
    }

    [Fact]
    public void LongPress_StepsEveryTenthOfASecond_UntilTheFingerIsLifted()
    {
        var popUp = Open(Listed(RewardType.CARD));
        // After 0.35 s the quantity is 4, that is, 1 plus three steps at 0.1 s each.
        popUp.plusBtn.onLongTap();
        Host.Play(0.35f);
        Assert.Equal("4", popUp.currAmount_TC.Text);

        popUp.plusBtn.onFingerUp(Vector2.zero);
        Host.Play(1f);
        // The step already waiting when the finger lifts still lands.
        Assert.Equal("5", popUp.currAmount_TC.Text);
    }

    [Fact]
    public void StaminaTypes_AreRefusedWhenFullWithoutARequest_AndOtherwiseBuyOneWhateverTheCounterShows()
    {
        foreach (var (type, message) in new[] { (RewardType.RECOVERY, "Your stamina is already full."), (RewardType.MULTIPLAY_STAMINA, "Your multiplay stamina is already full.") })
        {
            var merchandise = Listed(type);
            // Both counters are set to full, so whichever type is listed is refused.
            User.currentStamina = 100;
            User.currentMultiplayStamina = 5;
            Open(merchandise).confirmBtn.Tap();
            Assert.Equal(message, Dialog().message_TC.Text);
            Assert.Equal((500, 10), (User.soul, merchandise.remaining));
        }

        foreach (var type in new[] { RewardType.RECOVERY, RewardType.MULTIPLAY_STAMINA, RewardType.ARENA_STAMINA })
        {
            var merchandise = Listed(type);
            var popUp = Open(merchandise);
            popUp.plusBtn.Tap();
            popUp.plusBtn.Tap();
            popUp.confirmBtn.Tap();
            // The counter shows 3, but only one unit is bought: 500 − 50 and 10 − 1. Recovery
            // fills stamina to its max of 100, multiplay to 5, and arena stamina changes neither.
            Assert.Equal((450, 9), (User.soul, merchandise.remaining));
            Assert.Equal(type == RewardType.RECOVERY ? 100 : 10, User.currentStamina);
            Assert.Equal(type == RewardType.MULTIPLAY_STAMINA ? 5 : 1, User.currentMultiplayStamina);
        }
    }

    [Fact]
    public void ARefusedPurchaseOrATypeWithNoPurchaseShowsTheExpiredDialog_AndCloseSendsNothing()
    {
        // The cases are: the merchandise removed after opening, zero stock, 40 soul against a
        // price of 50, and a coin type.
        var cases = new (RewardType type, int stock, int soul, Action afterOpening)[] {
            (RewardType.CARD, 10, 500, () => Game.runtimeData.merchandises.Clear()),
            (RewardType.CARD, 0, 500, null),
            (RewardType.INVENTORY, 10, 40, null),
            (RewardType.COIN, 10, 500, null) };
        foreach (var (type, stock, soul, afterOpening) in cases)
        {
            var merchandise = Listed(type, stock, soul);
            var popUp = Open(merchandise);
            afterOpening?.Invoke();
            popUp.confirmBtn.Tap();
            // Nothing is charged in any case.
            Assert.Equal((soul, stock), (User.soul, merchandise.remaining));
            Assert.Equal("This merchandise can no longer be bought.", Dialog().message_TC.Text);
            // The dialog's button leads to the merchant shop view.
            Dialog().buttonContainer_T.GetComponentInChildren<Button>().Tap();
            Assert.Equal(ViewIndex.SHOP_PURCHASEMERCHANT_MENU, ViewController.currentViewIndex);
        }

        var closed = Listed(RewardType.CARD);
        var toClose = Open(closed);
        toClose.plusBtn.Tap();
        toClose.closeBtn.Tap();
        // One frame lets the destroy complete; comparing a destroyed Unity object with null then
        // returns true.
        Host.PlayFrame(0.1f);
        Assert.True(toClose == null);
        Assert.Equal((500, 10), (User.soul, closed.remaining));
        Assert.Null(Dialog());
        Assert.Null(UnityEngine.Object.FindObjectOfType<CutsceneAnimationCanvas>());
    }
}
