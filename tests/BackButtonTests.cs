/*
 * Drives the back button from a freshly built scene through the same handlers the example calls.
 * Each case checks the screen stack with SceneTest.Stack, plus the side effects it expects: the
 * host's gameEnd call, the level index and the count of runs after the first. Cases go from
 * nothing open, through single screens, to a screen opened over another.
 */
using CoinRush.Components;
using Xunit;

namespace CoinRush.Tests
{
    public class BackButtonTests : SceneTest
    {
        [Fact]
        public void WithNothingOpenItAsksToQuit()
        {
            Ui.HandleBackButton();
            Stack(Ui.QuitHud);
        }

        [Fact]
        public void ItClosesALoneClosableScreen()
        {
            Ui.HandleSettings();
            Ui.HandleBackButton();
            Stack();
            Assert.False(Ui.SettingsMenu.activeSelf);
        }

        [Fact]
        public void ItIgnoresALoneHud()
        {
            Ui.InitializeInRun();
            Ui.HandleBackButton();
            Stack(Ui.LevelHud);
        }

        [Fact]
        public void OnTheReviveOfferItDeclinesAndRetries()
        {
            Ui.InitializeInRun();
            Ui.HandleRunRevive();
            Ui.HandleBackButton();
            Stack();
            Assert.False(Ui.LevelReviveHud.activeSelf || Ui.LevelFailedMenu.activeSelf);
            // The stub AndroidJavaClass writes each host call to standard output as
            // className.method, so this is the one call expected.
            Assert.Equal(new[] { "com.asc.sdk.test.MainActivity.gameEnd" }, HostCalls);
            Assert.Equal(1, Scene.Run.ConsecutiveRuns);
        }

        /// <summary>
        /// Both cases start at level index 0; the completed menu expects 1, one step as
        /// StartNextLevel adds, the failed menu expects 0, and each expects one retry run.
        /// </summary>
        [Theory]
        [InlineData(true, 1)]
        [InlineData(false, 0)]
        public void OnTheCompletedMenuItStartsTheNextLevelAndOnTheFailedOneItRetries(bool completed, int level)
        {
            Ui.InitializeInRun();
            if (completed) Ui.ShowLevelCompletedMenu(); else Ui.HandleRunFailed();
            Ui.HandleBackButton();
            Stack();
            Assert.False(Ui.LevelCompletedMenu.activeSelf || Ui.LevelFailedMenu.activeSelf);
            Assert.Equal(level, Levels.CurrentLevel);
            Assert.Equal(1, Scene.Run.ConsecutiveRuns);
        }

        [Fact]
        public void OnSettingsOverTheCompletedMenuItOnlyClosesSettings()
        {
            Ui.InitializeInRun();
            Ui.ShowLevelCompletedMenu();
            Ui.HandleSettings();
            Ui.HandleBackButton();
            Stack(Ui.LevelHud, Ui.LevelCompletedMenu);
            Assert.Equal(0, Levels.CurrentLevel);
        }

        [Fact]
        public void OtherwiseItClosesTheTopScreen()
        {
            Ui.HandleSkinScreen();
            Ui.HandleSkinConditionScreen();
            Ui.HandleBackButton();
            Stack(Ui.SkinsScreen);
            Assert.False(Ui.SkinConditionScreen.activeSelf);
        }
    }
}
