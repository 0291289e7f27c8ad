/*
 * Runs the main menu scene that each fresh run starts in and checks its start-up ads, analytics
 * and one-time progress load, along with Play, progress reset, the rate-us link, the back key and
 * exit, and the promo panel's rotation and link.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MainMenuTests : GameTest
{
    [Fact]
    public void StartAsksForAdsAndLoadsProgressOncePerRun()
    {
        // Saved before NewRun, so the new run starts with level 3 unlocked.
        PlayerPrefs.SetInt("Level", 3);
        PlayerPrefs.Save();
        NewRun();
        Assert.Contains("Ads: request banner", Output.ToString());
        Assert.Contains("Ads: show banner", Output.ToString());
        Assert.Contains("Ads: show gameplay interstitial", Output.ToString());
        Assert.Contains("Analytics: start MainMenu", Output.ToString());
        Assert.False(Active("HelpScreen"));
        Assert.False(Active("ExitDialogue"));
        Assert.Equal(3, SaveData.Instance.Level);

        // A change made after start-up is not read back on returning to the menu, because progress
        // loads once per run.
        PlayerPrefs.SetInt("Level", 5);
        Run("click MainMenu PlayBtn", "wait 0.1", "click GameController MainMenu", "wait 0.1");
        Assert.Equal(3, SaveData.Instance.Level);
    }

    [Fact]
    public void PlayLoadsTheCurrentLevel()
    {
        Play(3);
        Assert.Equal("GamePlay", SceneManager.GetActiveScene().name);
        Assert.True(Active("Level3"));
        Assert.False(Active("Level1"));
    }

    [Fact]
    public void ResetProgressDeletesTheSavedLevel()
    {
        SaveData.Instance.Level = 4;
        GSF_SaveLoad.SaveProgress();
        // Reset gives level 1 and removes the saved key.
        Run("click MainMenu ResetSaveData");
        Assert.Equal(1, SaveData.Instance.Level);
        Assert.False(PlayerPrefs.HasKey("Level"));
    }

    [Fact]
    public void RateUsBackKeyAndExit()
    {
        // press holds Escape for a single frame, which is enough to open the exit dialogue.
        Run("click MainMenu ShowRateUs", "press Escape");
        Assert.Contains("Open URL: https://play.google.com/store/apps/details?id=", Output.ToString());
        Assert.True(Active("ExitDialogue"));
        Run("click MainMenu Exit");
        Assert.True(StandIn.QuitRequested);
    }

    [Fact]
    public void PromoPanelShowsAGameAndOpensItsLink()
    {
        Run("wait 0.2");
        string name = TextOf("PromoName");
        // The promo name ends in the game's number, which picks the matching icon and store link.
        char number = name.Last();
        Assert.Equal("PromoIcon" + number, Find("PromoIcon").GetComponent<Image>().sprite.name);
        Run("click PromoPanel PromoClick");
        Assert.Contains("Open URL: https://play.google.com/store/apps/details?id=com.example.promo" + number, Output.ToString());
    }

    [Fact]
    public void PromoRotationSkipsTheSkippedGameAndStopsWhenNoneIsLeft()
    {
        HashSet<string> shown = new HashSet<string>();
        // Thirty waits of 5 s, 150 s in all, show only games 2 and 3, so game 1 is the skipped
        // one.
        for (int i = 0; i < 30; i++)
        {
            Run("wait 5");
            shown.Add(TextOf("PromoName"));
        }
        Assert.Equal(new[] { "Promo Game 2", "Promo Game 3" }, shown.OrderBy(s => s));

        PromoFeature promo = Find("PromoPanel").GetComponent<PromoFeature>();
        string last = TextOf("PromoName");
        // Left with only the skipped game and then with none, the panel keeps showing the last
        // game it had.
        promo.promoGames.RemoveAll(game => game.Icon.name != "PromoIcon1");
        Run("wait 6");
        promo.promoGames.Clear();
        Run("wait 6");
        Assert.Equal(last, TextOf("PromoName"));
    }
}
