/*
 * Checks how the game's screens are shown, hidden and stacked as a run moves from start-up through
 * play, pause, completion, failure and retry. Each test uses the scene and helpers inherited from
 * SceneTest. It calls the Ui entry points in the order the game would and then passes the expected
 * screens to Stack. It also checks which screens are active, which named child elements Shown
 * reports, the visible labels and the calls recorded in HostCalls.
 */
using System.Linq;
using CoinRush.Components;
using CoinRush.Example;
using Xunit;

namespace CoinRush.Tests
{
    public class ScreensTests : SceneTest
    {
        [Fact]
        public void StartUpShowsTheTranslatedStartMenuAndTheCurrentSkin()
        {
            // Stack gets no screens here while the start menu is still active, so the start menu
            // is checked through activeSelf and not through Stack.
            Stack();
            Assert.True(Ui.StartRunMenu.activeSelf);
            // The translated prompt is the only visible label, so any other text on the start menu
            // must be hidden.
            Assert.Equal(new[] { "点击开始" }, Scene.Labels(Ui.StartRunMenu));
            Assert.False(Shown(Ui.StartRunMenu, "NoAdsButton"));
            Assert.All(new[] { Ui.LevelCompletedMenu, Ui.LevelFailedMenu, Ui.PauseHud, Ui.SettingsMenu, Ui.QuitHud, Ui.SkinsScreen },
                screen => Assert.False(screen.activeSelf));
            // The player's mesh takes the name of the selected skin, and with nothing chosen yet
            // that is the classic one.
            Assert.Equal("classic", Scene.Player.GetComponent<UnityEngine.MeshFilter>().mesh.name);
        }

        [Theory]
        [InlineData(0, true)]
        [InlineData(1, false)]
        public void TapToStartPushesTheHudAndShowsTheTutorialOnTheFirstLevelOnly(int level, bool tutorial)
        {
            // Level 0 is the first level, so only the first data row expects the tutorial to
            // appear.
            Levels.CurrentLevel = level;
            Ui.InitializeInRun();
            Stack(Ui.LevelHud);
            Assert.False(Ui.StartRunMenu.activeSelf);
            Assert.Equal(tutorial, Ui.TutorialHud.activeSelf);
        }

        [Fact]
        public void PauseCoversTheHudAndHidesItsNamedElements()
        {
            // HandlePause is called during a run, so InitializeInRun comes first and leaves
            // LevelHud beneath the pause screen.
            Ui.InitializeInRun();
            Ui.HandlePause();
            Stack(Ui.LevelHud, Ui.PauseHud);
            // The pause screen deactivates the screen it covers and the tutorial with it, unlike
            // the skins screen below.
            Assert.False(Ui.LevelHud.activeSelf);
            Assert.False(Ui.TutorialHud.activeSelf);
            Assert.False(Shown(Ui.PauseHud, "Settings"));
            Assert.Empty(Scene.Labels(Ui.PauseHud));
        }

        [Fact]
        public void SettingsHidesItsNamedElements()
        {
            Ui.HandleSettings();
            Stack(Ui.SettingsMenu);
            Assert.False(Shown(Ui.SettingsMenu, "Title"));
            Assert.False(Shown(Ui.SettingsMenu, "RateUs"));
            Assert.True(Shown(Ui.SettingsMenu, "SkinUnlockToggle"));
        }

        [Fact]
        public void RateUsClosesItselfOnBack()
        {
            Ui.InitializeInRun();
            Ui.HandleRateUs();
            Stack(Ui.LevelHud, Ui.RateUsHud);
            // Back pops only the rating screen and leaves the HUD beneath it in place.
            Ui.HandleBackButton();
            Stack(Ui.LevelHud);
            Assert.False(Ui.RateUsHud.activeSelf);
        }

        [Fact]
        public void LevelCompletedTellsTheHostAndHidesItsNamedElements()
        {
            Ui.InitializeInRun();
            Ui.ShowLevelCompletedMenu();
            Stack(Ui.LevelHud, Ui.LevelCompletedMenu);
            // Exactly one gameEnd call is expected, so a second notification for the same
            // completion would fail this.
            Assert.Equal(new[] { "com.asc.sdk.test.MainActivity.gameEnd" }, HostCalls);
            Assert.Empty(Scene.Labels(Ui.LevelCompletedMenu));
            Assert.False(Shown(Ui.LevelCompletedMenu, "NoAdsButton"));
            Assert.False(Shown(Ui.LevelCompletedMenu, "Settings"));
        }

        [Fact]
        public void TheHostIsAskedForARatingFromTheThirdCompletionOn()
        {
            // A count of 1 means one completion has already happened, so the three calls below are
            // the second, third and fourth completions.
            LevelInterfaceManager.completeNum = 1;
            Ui.ShowLevelCompletedMenu();
            Assert.DoesNotContain("com.asc.sdk.test.MainActivity.gameRateFlag", HostCalls);
            Ui.ShowLevelCompletedMenu();
            Ui.ShowLevelCompletedMenu();
            // Only the third and fourth completions ask for a rating, which gives a count of 2.
            Assert.Equal(2, HostCalls.Count(call => call.EndsWith("gameRateFlag")));
        }

        [Fact]
        public void DecliningTheReviveFailsTheRun()
        {
            Ui.InitializeInRun();
            Ui.HandleRunRevive();
            Stack(Ui.LevelHud, Ui.LevelReviveHud);
            Assert.False(Ui.TutorialHud.activeSelf);
            // Declining replaces the revive screen with the failed menu instead of stacking on it,
            // so LevelHud stays beneath.
            Ui.LevelReviveHud.GetComponent<ReviveScreen>().BackClicked();
            Stack(Ui.LevelHud, Ui.LevelFailedMenu);
            Assert.False(Ui.LevelReviveHud.activeSelf);
        }

        [Fact]
        public void RunFailedTellsTheHostAndHidesItsNamedElements()
        {
            Ui.InitializeInRun();
            Ui.HandleRunFailed();
            Stack(Ui.LevelHud, Ui.LevelFailedMenu);
            Assert.Equal(new[] { "com.asc.sdk.test.MainActivity.gameEnd" }, HostCalls);
            Assert.False(Shown(Ui.LevelFailedMenu, "NoAdsButton"));
            Assert.False(Shown(Ui.LevelFailedMenu, "GameOver"));
        }

        [Fact]
        public void SkinsScreenKeepsTheScreenBeneathShownUntilItIsClosed()
        {
            Ui.InitializeInRun();
            Ui.HandleSkinScreen();
            // The skins screen is pushed over LevelHud but leaves it active, and popping the skins
            // screen must not deactivate the HUD either.
            Stack(Ui.LevelHud, Ui.SkinsScreen);
            Assert.True(Ui.LevelHud.activeSelf);
            Assert.DoesNotContain("TAP TO PLAY", Scene.Labels(Ui.SkinsScreen));
            Ui.PopScreen();
            Assert.True(Ui.LevelHud.activeSelf);
            Assert.False(Ui.SkinsScreen.activeSelf);
        }

        [Fact]
        public void QuitPromptIsInChinese()
        {
            Ui.HandleQuitScreen();
            Stack(Ui.QuitHud);
            // The prompt and its two buttons are checked in display order.
            Assert.Equal(new[] { "你想要退出？", "确定", "取消" }, Scene.Labels(Ui.QuitHud));
        }

        [Fact]
        public void PopScreenShowsTheScreenBeneathAgain()
        {
            Ui.InitializeInRun();
            Ui.HandlePause();
            // Popping the pause screen reactivates LevelHud, which the pause had deactivated.
            Ui.PopScreen();
            Stack(Ui.LevelHud);
            Assert.False(Ui.PauseHud.activeSelf);
        }

        [Fact]
        public void NoInternetMessageCountsAsAPopupUntilBackClosesIt()
        {
            Ui.ShowNoInternetConnectionMessage();
            Assert.True(Scene.NoInternetMessage.activeSelf);
            Assert.True(Ui.ArePopupsOpen());
            // While the message is open, back closes it and does not open the quit screen.
            Ui.HandleBackButton();
            Assert.False(Scene.NoInternetMessage.activeSelf);
            Assert.False(Ui.ArePopupsOpen());
            Assert.False(Ui.QuitHud.activeSelf);
        }

        [Fact]
        public void EnablePauseButtonMakesItUsable()
        {
            var pauseButton = Ui.LevelHud.GetComponent<EnableCanvasGroup>().pauseButton;
            // The pause button starts out not interactable until EnablePauseButton is called.
            Assert.False(pauseButton.interactable);
            Ui.EnablePauseButton();
            Assert.True(pauseButton.interactable);
        }

        [Fact]
        public void EveryRunResetsTheStackAndOnlyTheFirstShowsTheStartMenu()
        {
            Ui.InitializeInRun();
            // InitializeForRun clears the screen stack that InitializeInRun built and shows the
            // start menu again.
            Ui.InitializeForRun();
            Stack();
            Assert.True(Ui.StartRunMenu.activeSelf);

            Ui.InitializeInRun();
            Ui.HandleSkinScreen();
            Ui.HandleRunFailed();
            // A retry clears the stack and hides every screen, including the start menu, so the
            // next InitializeInRun pushes only LevelHud.
            Scene.Run.InitializeRetryRun();
            Stack();
            Assert.False(Ui.StartRunMenu.activeSelf || Ui.LevelHud.activeSelf || Ui.SkinsScreen.activeSelf || Ui.LevelFailedMenu.activeSelf);
            Ui.InitializeInRun();
            Stack(Ui.LevelHud);
        }
    }
}
