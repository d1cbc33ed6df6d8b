/*
 * Opens the store from the coin balance and the menu, checks that a buy under the default billing
 * answer leaves the first-start 300 coins, and checks that paid buys add coins and remove the ads.
 */
using Xunit;

/// <summary>The store: opening it, the billing's refusal, and paid purchases.</summary>
public class StoreTests
{
    [Fact]
    public void TheCoinBalanceAndTheMenuOpenTheStore()
    {
        Play game = Play.First();
        game.Do("CoinBalanceMouseDown", "CoinBalanceMouseUp");
        Assert.Equal("store", game.Line("panel"));
        game.Do("CloseStorePanel");
        Assert.Null(game.Line("panel"));
        game.Do("MenuButtonMouseDown", "MenuButtonMouseUp", "MoreCoinsButtonClick");
        Assert.Equal("store", game.Line("panel"));
    }

    [Fact]
    public void ABuyIsAnsweredUnpaid()
    {
        Play game = Play.First();
        game.Do("CoinBalanceMouseDown", "CoinBalanceMouseUp", "buy coinsp1");
        Assert.Equal("store - Payment Declined", game.Line("panel"));
        Assert.Equal(300, game.Coins);
    }

    [Fact]
    public void PaidPurchasesAddCoinsAndRemoveTheAds()
    {
        Play game = Play.At(1, 2, 1, coins: 0);
        // The flag is static, so the finally block resets it even if an assertion fails; otherwise
        // later tests would see paid answers.
        SIS.IAPManager.billingAnswersPaid = true;
        try
        {
            game.Do("buy coinsp1");
            Assert.Equal("250", game.Line("coins"));
            game.Do("buy coinsp2", "buy coinsp3", "buy coinsp4", "buy coinsp5");
            // From 250, coinsp2 to coinsp5 add 33,800 together, and the view shows the balance
            // with a comma.
            Assert.Equal("34,050", game.Line("coins"));
            game.Do("buy coinsp6", "MenuButtonMouseDown", "MenuButtonMouseUp", "SettingsPrefsButtonClick");
        }
        finally
        {
            SIS.IAPManager.billingAnswersPaid = false;
        }
        Assert.Equal(34050, game.Coins);
        Assert.DoesNotContain("banner ad", game.View);
        Assert.Equal("preferences - sound effects on, ambience on, haptics on", game.Line("panel"));
        game.Do("CloseSettingsPrefsPanel");
        game.Enter();
        // Log gathers the output of every command since the start.
        Assert.DoesNotContain("interstitial", game.Log);
    }
}
