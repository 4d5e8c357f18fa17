// The game's scene as a scene file would hold it, built in code: Unity would load it; here Program and the tests
// build it. Plain objects, no art: only what the handlers look up or the jobs show.
using System.Collections.Generic;
using System.Linq;
using CoinRush.Components;
using CoinRush.Data;
using CoinRush.Skins;
using CoinRush.UIComponents;
using HyperCasual.PsdkSupport;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace CoinRush.Example
{
    /// <summary>
    /// Ties the screens, coins and run objects to the components that hold them: everything hangs
    /// from Root, every screen and skin-view template sits under an inactive Templates branch, and
    /// the interface manager, run and no-internet HUD sit directly under Root.
    /// </summary>
    public class Scene
    {
        /// <summary>
        /// An object counts as active in the hierarchy only while Root and every parent between are
        /// active.
        /// </summary>
        public readonly GameObject Root = new GameObject("Scene");
        public readonly LevelInterfaceManager Interface;
        public readonly RunManager Run;
        /// <summary>
        /// This one SkinsData object goes to both the skins screen's SkinsManager and RunManager,
        /// so both read one list and one saved choice.
        /// </summary>
        public readonly SkinsData Skins = new SkinsData { list = new List<SkinConfig>() };
        public readonly GameObject Player, SpinningCoin, SpinningCoinSecondFace, NoInternetMessage;

        // The root stays inactive while it is built, then wakes as a loaded scene does.
        public Scene()
        {
            // Kept inactive so that no AddComponent below wakes anything: RunManager.Start calls
            // LoadPlayer, which reads skinsData and player, and woken at once it would run before
            // those fields are set.
            Root.SetActive(false);
            // Traced by index: classic (0) is the default with level 0, which DidComplete's
            // CurrentLevel >= level meets from the first level; silver (1) reads LEVEL 5 at level
            // 5; gold, ruby and jade follow at 10, 15 and 20; odd indexes, silver and ruby, are
            // double-sided.
            string[] ids = { "classic", "silver", "gold", "ruby", "jade" };
            for (int i = 0; i < ids.Length; i++)
            {
                Skins.list.Add(new SkinConfig
                {
                    id = ids[i], name = ids[i].ToUpper() + " COIN", isDefault = i == 0, isDoubleSidedSkin = i % 2 == 1,
                    condition = new ConditionData { description = i == 0 ? "" : "LEVEL " + 5 * i, level = 5 * i },
                    icon = new Sprite { name = ids[i] }, mesh = new Mesh { name = ids[i] }, material = new Material { name = ids[i] },
                });
            }
            // Screens under this inactive branch do not wake at build time, and Labels or
            // GetComponentsInChildren without includeInactive skip them.
            var templates = Add("Templates", Root);
            templates.SetActive(false);

            var start = Add("StartRunMenu", templates);
            Text("TAP TO START", start);
            Add("NoAdsButton", start);

            var completed = Add("LevelCompletedMenu", templates);
            Tmp("complete!", completed);
            Add("NoAdsButton", completed);
            Add("Settings", completed);

            var failed = Add("LevelFailedMenu", templates);
            Add("NoAdsButton", failed);
            Add("GameOver", failed);

            var hud = Add("LevelHud", templates);
            // The CanvasGroup's interactable field is left at false, so the pause button starts
            // unusable until EnableCanvasGroup.EnableButton sets it.
            hud.AddComponent<EnableCanvasGroup>().pauseButton = Add("PauseButton", hud).AddComponent<CanvasGroup>();

            var revive = Add("LevelReviveHud", templates);
            revive.AddComponent<ReviveScreen>();

            var rateUs = Add("RateUsHud", templates);
            rateUs.AddComponent<RateUsHud>();

            var pause = Add("PauseHud", templates);
            Add("Settings", pause);
            Tmp("game paused", pause);

            var settings = Add("SettingsMenu", templates);
            Add("Title", settings);
            Add("RateUs", settings);
            var toggle = Add("SkinUnlockToggle", settings).AddComponent<SkinUnlockToggle>();
            toggle.Button = Add("Button", toggle.gameObject).AddComponent<Button>();
            Text("Off", toggle.Button.gameObject);

            var quit = Add("QuitHud", templates);
            Text("DO YOU WANT TO QUIT?", quit);
            Text("YES", quit);
            Text("NO", quit);

            // Each coin gets a MeshFilter and a MeshRenderer because SkinView.PutSkinOn looks both
            // up with GetComponent.
            Player = Coin("Player", Root);
            SpinningCoin = Coin("SpinningCoin", Root);
            // The second face is a child of the spinning coin; SkinView.ToggleSelected shows it
            // only for double-sided skins.
            SpinningCoinSecondFace = Coin("SpinningCoinSecondFace", SpinningCoin);

            var skinsScreen = Add("SkinsScreen", templates);
            var skins = skinsScreen.AddComponent<SkinsManager>();
            skins.skinsData = Skins;
            skins.spinningCoin = SpinningCoin;
            skins.spinningCoinSecondFace = SpinningCoinSecondFace;
            skins.selectedCoinText = Tmp("", skinsScreen);
            skins.skinPrefab = SkinViewTemplate("SkinView", templates);
            skins.promotedSkinPrefab = SkinViewTemplate("PromotedSkinView", templates);
            Add("Promoted", skins.promotedSkinPrefab);
            // Index 2 in Skins.list is the gold skin.
            skins.promotedSkinIndex = 2;
            // The cast holds because the stub's GameObject constructor always attaches a
            // RectTransform; SkinViews later reads the views placed under this Grid.
            skins.viewParent = (RectTransform)Add("Grid", skinsScreen).transform;
            skins.progressDisplay = Add("Progress", skinsScreen).AddComponent<ProgressUIDisplay>();
            skins.progressDisplay.uiText = Text("", skins.progressDisplay.gameObject);
            skins.progressDisplay.fillImage = Add("Fill", skins.progressDisplay.gameObject).AddComponent<Image>();
            Tmp("TAP TO PLAY", skinsScreen);

            var condition = Add("SkinConditionScreen", templates);
            condition.AddComponent<SkinConditionView>().message = Tmp("", condition);
            Tmp("Back", condition);

            Interface = Add("LevelInterfaceManager", Root).AddComponent<LevelInterfaceManager>();
            Interface.StartRunMenu = start;
            Interface.LevelCompletedMenu = completed;
            Interface.LevelFailedMenu = failed;
            Interface.LevelHud = hud;
            Interface.LevelReviveHud = revive;
            Interface.TutorialHud = Add("TutorialHud", templates);
            Interface.RateUsHud = rateUs;
            Interface.PauseHud = pause;
            Interface.SettingsMenu = settings;
            Interface.QuitHud = quit;
            Interface.SkinsScreen = skinsScreen;
            Interface.SkinConditionScreen = condition;
            // Starts empty; Program prints it and the tests compare it as the screen stack,
            // beneath first.
            Interface.activeScreens = new List<GameObject>();

            // RunManager and LevelFunnelManager must share this object: StartNextLevel and
            // ConditionData.DidComplete reach the level through GetComponent<LevelFunnelManager>
            // on the run's object.
            var run = Add("Run", Root);
            Run = run.AddComponent<RunManager>();
            Run.skinsData = Skins;
            Run.player = Player;
            run.AddComponent<LevelFunnelManager>();

            var noInternet = Add("NoInternetHUD", Root).AddComponent<NoInternetHUD>();
            noInternet.message = NoInternetMessage = Add("NoInternetMessage", noInternet.gameObject);
            Text("NO INTERNET CONNECTION", NoInternetMessage);
            // Only the child message is hidden, so the HUD component stays enabled and subscribed
            // to CloseNoInternetHUD.
            NoInternetMessage.SetActive(false);

            // Waking Root runs Awake and OnEnable for every active behaviour, in walk order,
            // before any Start, so RunManager.Start finds the interface manager already awake;
            // Templates stays asleep.
            Root.SetActive(true);
        }

        // The views of the skins grid that the player can see and tap.
        public SkinView[] SkinViews => Interface.SkinsScreen.GetComponent<SkinsManager>().viewParent.GetComponentsInChildren<SkinView>();

        // The labels the player can read on a screen.
        public static string[] Labels(GameObject screen) =>
            screen.GetComponentsInChildren<Text>().Select(t => t.text)
                .Concat(screen.GetComponentsInChildren<TextMeshProUGUI>().Select(t => t.text))
                .Where(text => text != "").ToArray();

        static GameObject Add(string name, GameObject parent)
        {
            var gameObject = new GameObject(name);
            gameObject.transform.parent = parent.transform;
            return gameObject;
        }

        static Text Text(string text, GameObject parent)
        {
            // Labels are children named Text; Labels drops empty ones, so placeholders such as the
            // selected-coin name print nothing until set.
            var label = Add("Text", parent).AddComponent<Text>();
            label.text = text;
            return label;
        }

        static TextMeshProUGUI Tmp(string text, GameObject parent)
        {
            var label = Add("Text", parent).AddComponent<TextMeshProUGUI>();
            label.text = text;
            return label;
        }

        static GameObject Coin(string name, GameObject parent)
        {
            var coin = Add(name, parent);
            coin.AddComponent<MeshFilter>();
            coin.AddComponent<MeshRenderer>();
            return coin;
        }

        /// <summary>
        /// The condition label sits under Locked, so once RefreshView hides Locked for an unlocked
        /// skin, that label is no longer among the shown labels.
        /// </summary>
        static GameObject SkinViewTemplate(string name, GameObject parent)
        {
            var template = Add(name, parent);
            var view = template.AddComponent<SkinView>();
            template.AddComponent<Button>();
            view.lockedState = Add("Locked", template);
            view.conditionText = Tmp("", view.lockedState);
            view.selectedState = Add("Selected", template);
            return template;
        }
    }
}
