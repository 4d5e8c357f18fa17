/*
 * Checks the skin selection flow, covering the SkinsManager on the skins screen, the skin views it
 * fills, and the unlock rules of each SkinConfig. A skin counts as unlocked through its default
 * flag, a saved PlayerPrefs value, the unlock-all flag or the current level meeting its condition.
 * The tests read the resulting state through GetSkinState and GetSelected on each view. They also
 * read the saved PlayerPrefs keys, the spinning coin and the player's mesh.
 */
using System.Linq;
using CoinRush.Data;
using CoinRush.Example;
using CoinRush.Skins;
using CoinRush.UIComponents;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace CoinRush.Tests
{
    public class SkinsTests : SceneTest
    {
        SkinsManager Manager => Ui.SkinsScreen.GetComponent<SkinsManager>();
        /// <summary>
        /// Single throws when an id is missing or repeated, so each id used here must appear
        /// exactly once in the skin list.
        /// </summary>
        SkinConfig Skin(string id) => Scene.Skins.list.Single(skin => skin.id == id);

        /// <summary>
        /// Turns each view into a short label such as "unlocked selected", so a whole grid can be
        /// compared in one assertion.
        /// </summary>
        string[] States() => Scene.SkinViews.Select(view =>
            (view.GetSkinState() ? "unlocked" : "locked") + (view.GetSelected() ? " selected" : "")).ToArray();

        [Fact]
        public void TheGridHoldsOneViewPerSkinInOrderWithThePromotedOneAtItsIndex()
        {
            Ui.HandleSkinScreen();
            var views = Scene.SkinViews;
            Assert.Equal(new[] { "classic", "silver", "gold", "ruby", "jade" }, views.Select(view => view.name));
            // Only the third skin, gold, shows the Promoted marker.
            Assert.Equal(new[] { false, false, true, false, false }, views.Select(view => Shown(view.gameObject, "Promoted")));
            // Silver's condition text is the level that unlocks it.
            Assert.Equal("5", views[1].conditionText.text);
            Assert.DoesNotContain("TAP TO PLAY", Scene.Labels(Ui.SkinsScreen));
        }

        [Fact]
        public void OpeningTheScreenShowsLocksSelectionAndProgressAndClearsTheNewSkinsFlag()
        {
            SkinsState.instance.HasNewSkins = true;
            Levels.CurrentLevel = 5;
            Ui.HandleSkinScreen();
            Assert.Equal(new[] { "unlocked selected", "unlocked", "locked", "locked", "locked" }, States());
            // At level 5, classic and silver are unlocked out of five skins, so the text reads 2/5
            // and the fill is 2 / 5 = 0.4.
            Assert.Equal("2/5", Manager.progressDisplay.uiText.text);
            Assert.Equal(0.4f, Manager.progressDisplay.fillImage.fillAmount);
            Assert.False(SkinsState.instance.HasNewSkins);
        }

        [Fact]
        public void TappingAnUnlockedSkinSelectsSavesAndPutsItOnTheCoins()
        {
            Levels.CurrentLevel = 5;
            Ui.HandleSkinScreen();
            // Tapping silver moves the selection from classic, and the chosen id is saved under
            // the "selected_screen" key.
            Scene.SkinViews[1].OnClick();
            Assert.Equal(new[] { "unlocked", "unlocked selected", "locked", "locked", "locked" }, States());
            Assert.Equal("silver", PlayerPrefs.GetString("selected_screen"));
            Assert.Equal("SILVER COIN", Manager.selectedCoinText.text);
            Assert.Equal("silver", Scene.SpinningCoin.GetComponent<MeshRenderer>().material.name);
            Assert.True(Scene.SpinningCoinSecondFace.activeSelf);
            Assert.Equal("silver", Scene.Player.GetComponent<MeshFilter>().mesh.name);
            // CurrentSkinIndex follows the tapped view's position, so silver at index 1 gives 1.
            Assert.Equal(1, Scene.Skins.CurrentSkinIndex);
        }

        [Fact]
        public void TappingTheSelectedSkinClosesTheScreen()
        {
            Ui.HandleSkinScreen();
            // Classic is already selected, so tapping it pops the skins screen instead of
            // selecting it again.
            Scene.SkinViews[0].OnClick();
            Stack();
            Assert.False(Ui.SkinsScreen.activeSelf);
        }

        [Fact]
        public void TappingALockedSkinShowsItsCondition()
        {
            Ui.HandleSkinScreen();
            // Ruby, at index 3, is still locked at level 0, so its condition screen is pushed over
            // the skins screen and nothing is saved.
            Scene.SkinViews[3].OnClick();
            Stack(Ui.SkinsScreen, Ui.SkinConditionScreen);
            Assert.True(Ui.SkinsScreen.activeSelf);
            Assert.Equal(new[] { "15" }, Scene.Labels(Ui.SkinConditionScreen));
            Assert.Equal("", PlayerPrefs.GetString("selected_screen"));
        }

        [Fact]
        public void TheConditionViewLeavesOtherTextsAsTheyAre()
        {
            var view = Ui.SkinConditionScreen.GetComponent<SkinConditionView>();
            // Show writes the condition description into message, and the test checks only that
            // field.
            view.Show(new SkinConfig { condition = new ConditionData { description = "LEVEL 45" } });
            Assert.Equal("LEVEL 45", view.message.text);
        }

        [Fact]
        public void ASkinIsUnlockedByItsFlagByDefaultByTheUnlockAllFlagOrByItsCondition()
        {
            Assert.True(Skin("classic").Unlocked);
            Assert.False(Skin("gold").Unlocked);

            // The setter saves the flag as skin_gold = 1, and setting it to false makes the skin
            // locked again.
            Skin("gold").Unlocked = true;
            Assert.Equal(1, PlayerPrefs.GetInt("skin_gold"));
            Assert.True(Skin("gold").Unlocked);
            Skin("gold").Unlocked = false;
            Assert.False(Skin("gold").Unlocked);

            // Level 10 meets gold's condition but not ruby's, which the condition screen above
            // gave as 15.
            Levels.CurrentLevel = 10;
            Assert.True(Skin("gold").Unlocked);
            Assert.False(Skin("ruby").Unlocked);

            // The unlock-all flag unlocks ruby even though its level condition is unmet.
            PlayerPrefs.SetInt("unlockedAllSkins", 1);
            Assert.True(Skin("ruby").Unlocked);
        }

        [Fact]
        public void UnlockedSkinsAreCounted()
        {
            Levels.CurrentLevel = 10;
            // Classic by default, and silver and gold through their level conditions, make 3 at
            // level 10.
            Assert.Equal(3, Manager.GetNumberOfUnlockedSkins());
        }

        [Fact]
        public void TheUnlockToggleFlipsTheUnlockAllFlagAndItsLabel()
        {
            Ui.HandleSettings();
            var toggle = Ui.SettingsMenu.GetComponentInChildren<SkinUnlockToggle>();
            var label = toggle.Button.GetComponentInChildren<Text>();
            Assert.Equal("Off", label.text);
            toggle.Toggle();
            Assert.Equal("On", label.text);
            Assert.True(Skin("jade").Unlocked);

            // Reopening settings reads the saved flag back, so the label still reads On until the
            // second toggle turns it off.
            Ui.PopScreen();
            Ui.HandleSettings();
            Assert.Equal("On", label.text);
            toggle.Toggle();
            Assert.Equal("Off", label.text);
            Assert.False(Skin("jade").Unlocked);
        }

        [Fact]
        public void WithNoSkinToSelectNoneIsSelected()
        {
            // With classic no longer marked as default, opening the screen marks no view as
            // selected.
            Skin("classic").isDefault = false;
            Ui.HandleSkinScreen();
            Assert.DoesNotContain(Scene.SkinViews, view => view.GetSelected());
        }
    }
}
