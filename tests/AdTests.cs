/*
 * Checks when rewarded videos, interstitials and banners appear and what they pay, by driving
 * scripted games through the Play helper. Each test places a game at a level pack, pack and
 * sub-level. It feeds in named UI events or script commands through Do, then reads the rendered
 * View lines, the Log and the coin balance. The banner test sets a static billing flag that
 * outlives the test, so it resets the flag in a finally block.
 */
using System.Text.RegularExpressions;
using Xunit;

/// <summary>Rewarded, interstitial and banner ads.</summary>
public class AdTests
{
    [Fact]
    public void TheFirstCompletionOfAPackOffersTheDoubledReward()
    {
        Play game = Play.At(1, 1, 5);
        game.Enter();
        game.Solve();
        // Completing pack 1 normally pays 25 on the Collect button, while the doubled offer names
        // 50.
        Assert.Equal("Collect       25", game.Line("button"));
        Assert.Contains("button: Collect 50", game.View);
        game.Do("CollectDoubleButtonMouseDown", "CollectDoubleButtonMouseUp");
        Assert.Contains("Ads: rewarded video watched", game.Log);
        // The Play.At games hold 1000 coins when nothing has been paid, so 1000 + 50 = 1050 shows
        // that the doubled amount was paid.
        Assert.Equal(1050, game.Coins);
    }

    [Fact]
    public void ClosingTheStoreOffersFreeCoinsPastTheFirstPack()
    {
        Play first = Play.At(1, 1, 3);
        first.Do("CoinBalanceMouseDown", "CoinBalanceMouseUp", "CloseStorePanel");
        // Inside the first pack of the first level pack, closing the store brings up no free-coins
        // offer.
        Assert.Null(first.Line("panel"));

        Play game = Play.At(1, 2, 1);
        game.Do("CoinBalanceMouseDown", "CoinBalanceMouseUp", "CloseStorePanel");
        Assert.Equal("free coins", game.Line("panel"));
        game.Do("ShowRewardedAd true");
        // A completed rewarded ad adds 25 coins to the 1000 and closes the offer.
        Assert.Equal(1025, game.Coins);
        Assert.Null(game.Line("panel"));
        // Declining the offer with CloseFreeCoinsPanel dismisses it and leaves the balance
        // unchanged.
        game.Do("CoinBalanceMouseDown", "CoinBalanceMouseUp", "CloseStorePanel", "CloseFreeCoinsPanel");
        Assert.Null(game.Line("panel"));
        Assert.Equal(1025, game.Coins);
    }

    [Fact]
    public void AnInterstitialShowsPastTheFirstPackAtMostEveryFiveMinutes()
    {
        Play first = Play.At(1, 1, 3);
        first.Enter();
        Assert.DoesNotContain("interstitial", first.Log);

        Play game = Play.At(1, 2, 2);
        game.Enter();
        Assert.Single(Regex.Matches(game.Log, "Ads: interstitial shown"));
        // The next level, entered straight away, adds no second interstitial.
        game.Do("BackButtonClick", "pack 1 2", "level 1");
        Assert.Single(Regex.Matches(game.Log, "Ads: interstitial shown"));
        // After waiting 300 seconds, entering another level logs exactly one more interstitial.
        game.Do("wait 300", "BackButtonClick", "pack 1 2", "level 2");
        Assert.Equal(2, Regex.Matches(game.Log, "Ads: interstitial shown").Count);
    }

    [Fact]
    public void ABannerShowsUnlessTheAdRemovalIsOwned()
    {
        Play game = Play.First();
        Assert.Contains("banner ad", game.View);
        // The purchase is only expected to complete while billingAnswersPaid is set, and resetting
        // it in finally keeps the flag from leaking into other tests.
        SIS.IAPManager.billingAnswersPaid = true;
        try
        {
            game.Do("buy coinsp6");
        }
        finally
        {
            SIS.IAPManager.billingAnswersPaid = false;
        }
        // Again rebuilds the game from saved state, so the missing banner proves the ad removal
        // was kept.
        game = game.Again();
        Assert.DoesNotContain("banner ad", game.View);
    }
}
