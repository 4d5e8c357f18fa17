//==============================================================================
// Imports
//==============================================================================

using CoinRush.Extensions;
using CoinRush.Utilities;
using HyperCasual.Extensions;
using HyperCasual.PsdkSupport;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using CoinRush.Enums;
//==============================================================================
// Component Definition
//==============================================================================

namespace CoinRush
{
    namespace Components
    {
        /// <summary>
        /// Runs the level's UI screens as a stack. PushScreen shows a screen and appends it to
        /// activeScreens, and PopScreen hides the top one and reveals the one below it. The Handle
        /// methods each push one screen, then hide child objects or change label text inside it by
        /// matching exact names or texts. Initialize must run before anything else, because it
        /// swaps each prefab field for an inactive instance that every later call works on.
        /// InitializeForRun empties the stack before a run and InitializeInRun pushes the level
        /// HUD. HandleBackButton reads the stack and which screens are active to decide between
        /// quitting, closing the no-internet message, popping, or asking RunManager to start the
        /// next level or a retry.
        /// </summary>
        public class LevelInterfaceManager : MonoBehaviour
        {
            //==========================================================================
            // Public Fields
            //==========================================================================

            public GameObject StartRunMenu;
            /// <summary>
            /// These screen fields start as references set in the inspector, and Initialize
            /// overwrites each one with the instance returned by Load.
            /// </summary>
            public GameObject LevelCompletedMenu;
            public GameObject LevelFailedMenu;
            public GameObject LevelHud;
            public GameObject LevelReviveHud;
            public GameObject TutorialHud;
            public GameObject RateUsHud;
            public GameObject PauseHud;
            public GameObject SettingsMenu;
            public GameObject QuitHud;
            public GameObject SkinsScreen;
            public GameObject SkinConditionScreen;

            /// <summary>
            /// The screen stack, with the top at the end. PushScreen appends to it, PopScreen
            /// removes the last entry, and InitializeForRun clears it. Any entry makes
            /// ArePopupsOpen true.
            /// </summary>
            public List<GameObject> activeScreens;
            //==========================================================================
            // Private Fields
            //==========================================================================

            GameObject currentScreen;
            /// <summary>
            /// Set only by AttemptTutorial on level zero and never cleared here. Once it is set,
            /// every PushScreen hides TutorialHud again.
            /// </summary>
            bool tutorialActive;            

            /// <summary>
            /// The no-internet message is never pushed onto the stack, so this flag tracks it
            /// instead. ShowNoInternetConnectionMessage sets it and NoInternetHudHidden clears it.
            /// </summary>
            bool noInternetHUDActive;

            /// <summary>
            /// HandleBackButton raises this while the no-internet message is open. The empty
            /// delegate lets it be invoked with no subscribers without throwing.
            /// </summary>
            public static event Action CloseNoInternetHUD = delegate { };

            //==========================================================================
            // Public Properties
            //==========================================================================

            public static LevelInterfaceManager Instance { get; private set; }
            /// <summary>
            /// Lets other code check for the singleton without touching a null Instance.
            /// </summary>
            public static bool Exists => Instance != null;

            /// <summary>
            /// A shortcut to the RunManager singleton, used for ConsecutiveRuns and the level list.
            /// </summary>
            public RunManager Run => RunManager.Instance;

            //==========================================================================
            // MonoBehaviour Messages
            //==========================================================================

            public void Awake()
            {
                // The first instance to wake becomes the singleton. Later instances leave Instance
                // unchanged but stay alive.
                if (Instance == null)
                {
                    Instance = this;
                }
            }

            public bool ArePopupsOpen()
            {
                // True when any screen is stacked or the no-internet message is up. During a run
                // LevelHud is on the stack, so this is true then.
                return activeScreens.Count > 0 || noInternetHUDActive;
            }

            /// <summary>
            /// Counts completed levels. Being static, it is shared by all instances and survives
            /// scene loads for the whole process.
            /// </summary>
            public static int completeNum = 0;
            public void ShowLevelCompletedMenu()
            {
                // After three completions this reaches 3, and the rate flag check further down
                // fires on that call and on every later one.
                completeNum = completeNum + 1;

                // Hides whatever screen was current, so only the completion menu shows.
                PushScreen(LevelCompletedMenu, ScreenPushMode.DeactivatePrevious);

                // Uses Unity's Android JNI bridge to call a static Java method named gameEnd on an
                // activity class. This only works in an Android player.
                AndroidJavaClass jc = new AndroidJavaClass("com.asc.sdk.test.MainActivity");
                jc.CallStatic("gameEnd");

                Debug.Log(LevelCompletedMenu.GetComponentsInChildren<Text>().Length + "========LevelInterfaceManager");
                // Only active TextMeshPro labels are returned here. A label is hidden only if its
                // text is exactly "complete!", matched case by case.
                var textMeshText = LevelCompletedMenu.GetComponentsInChildren<TMPro.TextMeshProUGUI>();
                for (int i = 0; i < textMeshText.Length; i++)
                {
                    Debug.Log(textMeshText[i].text + "88888888888888888888888");
                    if ("complete!" == textMeshText[i].text)
                    {
                        textMeshText[i].gameObject.SetActive(false);
                    }
                }
                // Passing true also returns inactive descendants, and the menu's own Transform is
                // included. Any object carrying one of the listed names is hidden, at any depth.
                var transforms = LevelCompletedMenu.GetComponentsInChildren<Transform>(true);
                for (int t = 0; t < transforms.Length; t++)
                {
                    Debug.Log(transforms[t].name + "++++++++LevelInterfaceManager++++++++++++");
                    if ("NoAdsButton" == transforms[t].name)
                    {
                        transforms[t].gameObject.SetActive(false);
                    }
                    if ("Settings" == transforms[t].name)
                    {
                        transforms[t].gameObject.SetActive(false);
                    }
                    if ("Reys2" == transforms[t].name)
                    {
                        transforms[t].gameObject.SetActive(false);
                    }
                    if ("TextMeshPro Text" == transforms[t].name)
                    {
                        transforms[t].gameObject.SetActive(false);
                    }
                    if ("NativeCampaignDisplay" == transforms[t].name)
                    {
                        transforms[t].gameObject.SetActive(false);
                    }
                    if ("Intersticial" == transforms[t].name)
                    {
                        transforms[t].gameObject.SetActive(false);
                    }
                }
                // From the third completion on, each completion calls gameRateFlag again, not just
                // the first time the count reaches 3.
                if (completeNum >= 3)
                {
                    AndroidJavaClass rateJc = new AndroidJavaClass("com.asc.sdk.test.MainActivity");
                    rateJc.CallStatic("gameRateFlag");
                    Debug.Log("++++++++" + completeNum + "RateFlag");
                }
            }

            //====================================================================
            // Screen Events
            //====================================================================
            void PushScreen(GameObject target, ScreenPushMode mode = ScreenPushMode.DeactivatePrevious)
            {
                // With KeepPreviousActive the earlier screen stays visible, so the new one draws
                // over it.
                if (currentScreen != null && mode == ScreenPushMode.DeactivatePrevious)
                {
                    currentScreen.SetActive(false);
                }

                // The tutorial HUD is not part of the stack, so it is hidden here rather than by
                // the deactivate step above.
                if (tutorialActive)
                {
                    TutorialHud.SetActive(false);
                }

                target.SetActive(true);
                // Nothing checks for duplicates. Pushing the same screen twice lists it twice, and
                // each entry then needs its own pop.
                activeScreens.Add(target);

                currentScreen = target;
            }

            /// <summary>
            /// Requires at least one stacked screen, because RemoveAt(-1) throws
            /// ArgumentOutOfRangeException. It hides currentScreen rather than the removed entry,
            /// and these match while currentScreen is the top. Example: push LevelHud, then push
            /// PauseHud, which hides LevelHud. A pop then removes and hides PauseHud and shows
            /// LevelHud again.
            /// </summary>
            public void PopScreen()
            {
                activeScreens.RemoveAt(activeScreens.Count - 1);
                currentScreen.SetActive(false);

                // When the stack empties, currentScreen still refers to the screen just hidden.
                // InitializeForRun deals with it later.
                if (activeScreens.Count == 0) return;

                currentScreen = activeScreens[activeScreens.Count - 1];
                // The new top may have been hidden by a DeactivatePrevious push, so it is shown
                // again. A KeepPreviousActive push left it visible already.
                if (!currentScreen.activeSelf)
                {
                    currentScreen.SetActive(true);
                }
            }

            //==========================================================================
            // Public Methods
            //==========================================================================

            public void HandleRateUs()
            {
                Debug.LogFormat($"{nameof(LevelInterfaceManager)}::Handling Rate Us");

                // Uses the default mode, so the screen underneath is hidden.
                PushScreen(RateUsHud);
            }

            public void HandleSettings()
            {
                Debug.LogFormat($"{nameof(LevelInterfaceManager)}::Handling Settings Menu");

                PushScreen(SettingsMenu);
				// Called after the push, so the menu is active. Without the true argument only
				// active descendants are returned, which means children that are already hidden
				// are skipped. Each listed name is hidden wherever it appears.
				var elements = SettingsMenu.GetComponentsInChildren<Transform>();
				for (int i = 0; i < elements.Length; i++)
				{
                    Debug.Log(elements[i].name + "*************===========LevelInterfaceManager_SettingsPanel");
                    if (elements[i].name == "Thanks")
                    {
                        elements[i].gameObject.SetActive(false);
                    }
                    if (elements[i].name == "NoGDPR")
                    {
                        elements[i].gameObject.SetActive(false);
                    }
                    if (elements[i].name == "PrivacyPolicy")
                    {
                        elements[i].gameObject.SetActive(false);
                    }
                    if (elements[i].name == "Line2")
                    {
                        elements[i].gameObject.SetActive(false);
                    }
                    if (elements[i].name == "TermsofUse")
                    {
                        elements[i].gameObject.SetActive(false);
                    }
                    if (elements[i].name == "Title")
                    {
                        elements[i].gameObject.SetActive(false);
                    }
                    if (elements[i].name == "Line1")
                    {
                        elements[i].gameObject.SetActive(false);
                    }
                    if (elements[i].name == "RateUs")
                    {
                        elements[i].gameObject.SetActive(false);
                    }
                    if (elements[i].name == "PrivacySettings")
                    {
                        elements[i].gameObject.SetActive(false);
                    }

                }
            }

            /// <summary>
            /// Pushes the pause screen over the HUD, hiding the HUD, then hides its Settings object
            /// and the "game paused" label.
            /// </summary>
            public void HandlePause()
            {
                Debug.LogFormat($"{nameof(LevelInterfaceManager)}::Handling Pause");

                PushScreen(PauseHud);
                var tfs = PauseHud.GetComponentsInChildren<Transform>();
                for(int s=0;s< tfs.Length; s++)
                {
                    Debug.Log(tfs[s].name + "++++++++LevelInterfaceManager***********+++++++");
                    if ("Settings" == tfs[s].name)
                    {
                        tfs[s].gameObject.SetActive(false);

                    }
                }
                var textMeshText = PauseHud.GetComponentsInChildren<TMPro.TextMeshProUGUI>();
                for (int i = 0; i < textMeshText.Length; i++)
                {
                    Debug.Log(textMeshText[i].text + "88888888888888888888888");
                    if ("game paused" == textMeshText[i].text)
                    {
                        textMeshText[i].gameObject.SetActive(false);
                    }
                }
            }

            public void HandleRunRevive()
            {
                Debug.LogFormat($"{nameof(LevelInterfaceManager)}::Handling Run Failed");

                PushScreen(LevelReviveHud);
                // The revive screen replaces the HUD. The tutorial is hidden through the
                // SetActiveState extension whether or not it was showing.
                TutorialHud.SetActiveState(false);
            }

            /// <summary>
            /// Reached once the revive option is gone. It hides the tutorial, calls the same
            /// gameEnd bridge as a completion, then hides named children.
            /// </summary>
            public void HandleRunFailed()
            {
                Debug.LogFormat($"{nameof(LevelInterfaceManager)}::Handling Run Failed after revive counter expire");

                PushScreen(LevelFailedMenu);
                TutorialHud.SetActiveState(false);

                AndroidJavaClass jc = new AndroidJavaClass("com.asc.sdk.test.MainActivity");
                jc.CallStatic("gameEnd");

                // Only active descendants are searched, unlike the completion menu, which also
                // searches inactive ones.
                var trans = LevelFailedMenu.GetComponentsInChildren<Transform>();
                for (int i = 0; i < trans.Length; i++)
                {
                    Debug.Log(trans[i].name + "++++++++LevelInterfaceManager============+++++++");
                    if ("NoAdsButton" == trans[i].name)
                    {
                        trans[i].gameObject.SetActive(false);
                    }
                    if ("Settings" == trans[i].name)
                    {
                        trans[i].gameObject.SetActive(false);
                    }
                    if ("Completed" == trans[i].name)
                    {
                        trans[i].gameObject.SetActive(false);
                    }
                    if ("GameOver" == trans[i].name)
                    {
                        trans[i].gameObject.SetActive(false);
                    }
                    if ("NativeCampaignDisplay" == trans[i].name)
                    {
                        trans[i].gameObject.SetActive(false);
                    }
                    if ("Intersticial" == trans[i].name)
                    {
                        trans[i].gameObject.SetActive(false);
                    }
                }
            }

            public void HandleSkinScreen()
            {
                Debug.LogFormat($"{nameof(LevelInterfaceManager)}::Handling Skin Screen");
                Debug.Log("======");
                // Keeps the previous screen visible, so the skins screen overlays it and
                // HandleBackButton can still see that screen as active.
                PushScreen(SkinsScreen, ScreenPushMode.KeepPreviousActive);
                Debug.Log("------");
                // Includes inactive labels. One exact label text is shortened, and the labels
                // reading "coins", "LEVELS" and "TAP TO PLAY" are hidden.
                var textMeshText = SkinsScreen.GetComponentsInChildren<TMPro.TextMeshProUGUI>(true);
                for (int i = 0; i < textMeshText.Length; i++)
                {
                    Debug.Log(textMeshText[i].text + "============**********"+ textMeshText[i].gameObject.name);
                    if ("2019 NorsaNo Mint" == textMeshText[i].text)
                    {
                        Debug.Log("=====================2019");
                        textMeshText[i].text = "2019";
                        Debug.Log(textMeshText[i].text+"------------------");
                    }
                    if ("coins" == textMeshText[i].text)
                    {
                        textMeshText[i].gameObject.SetActive(false);
                    }
                    if ("LEVELS" == textMeshText[i].text)
                    {
                        textMeshText[i].gameObject.SetActive(false);
                    }
                    if ("TAP TO PLAY" == textMeshText[i].text)
                    {
                        textMeshText[i].gameObject.SetActive(false);
                    }
                }
                // Logs the type of each component on the screen's root object only, not on its
                // children.
                foreach (var component in SkinsScreen.GetComponents<Component>())
                {
                    Debug.Log(component.GetType() + "=============");
                }
            }

            public void HandleSkinConditionScreen()
            {
                Debug.LogFormat($"{nameof(LevelInterfaceManager)}::Handling Skin Condition Screen");

                // Another overlay push. Its "Back" label is hidden, inactive labels included.
                PushScreen(SkinConditionScreen, ScreenPushMode.KeepPreviousActive);
                var textMeshText = SkinConditionScreen.GetComponentsInChildren<TMPro.TextMeshProUGUI>(true);
                for (int i = 0; i < textMeshText.Length; i++)
                {
                    Debug.Log(textMeshText[i].text + "+++++++++++++++++++++");
                    if ("Back" == textMeshText[i].text)
                    {
                        textMeshText[i].gameObject.SetActive(false);
                    }
                }
            }

            public void InitializeForRun()
            {
                Debug.LogFormat($"{nameof(LevelInterfaceManager)}::Initializing For Run");

                // Hides every popup directly, whether or not it was pushed. LevelHud,
                // StartRunMenu, TutorialHud and SkinsScreen are not included here.
                LevelCompletedMenu.SetActiveState(false);
                LevelFailedMenu.SetActiveState(false);
                LevelReviveHud.SetActiveState(false);
                RateUsHud.SetActiveState(false);
                PauseHud.SetActiveState(false);
                SettingsMenu.SetActiveState(false);
                QuitHud.SetActiveState(false);                
                SkinConditionScreen.SetActiveState(false);

                // The stack is reset before every run, its screens hidden, so no menu stays on it.
                // The start menu is shown only before the first of a chain of consecutive runs.
                foreach (var screen in activeScreens) { screen.SetActive(false); }
                // Once the stack has emptied, currentScreen can be missing from the list, so it is
                // hidden and cleared on its own.
                if (currentScreen != null) { currentScreen.SetActive(false); currentScreen = null; }

                activeScreens.Clear();
                // ConsecutiveRuns comes from RunManager. Zero marks the first run of a chain, and
                // only that run shows the start menu.
                if (Run.ConsecutiveRuns == 0)
                {
                    StartRunMenu.SetActive(true);
                }
                // Only active Text components are returned. The English start label is replaced
                // with Chinese text, so on later runs it no longer matches.
                Text[] textList = StartRunMenu.GetComponentsInChildren<Text>();
                for (int i = 0; i < textList.Length; i++)
                {
                    Debug.Log(textList[i].text+ "++++====+++LevelInterfaceManager");
                    if ("TAP TO START" == textList[i].text)
                    {
                        textList[i].text = "点击开始";
                    }
                }
                 // Hides NoAdsButton. For the Settings object, its children, inactive ones
                 // included, are only logged.
                 var transforms = StartRunMenu.GetComponentsInChildren<Transform>();
                for (int i = 0; i < transforms.Length; i++)
                {
                    Debug.Log(transforms[i].name + "++++++++*************");
                    if ("NoAdsButton" == transforms[i].name)
                    {
                        transforms[i].gameObject.SetActive(false);
                        
                    }
                    if ("Settings" == transforms[i].name)
                    {

                        var settingsChildren = transforms[i].GetComponentsInChildren<Transform>(true);
                        for (int t = 0; t < settingsChildren.Length; t++)
                        {
                            
                           Debug.Log(settingsChildren[t].name + "***********LevelInterfaceManager");
                                             
                        }
                        Debug.Log("**********************************" + settingsChildren.Length);
                       
                    }
                }
                
            }

            public void InitializeInRun()
            {
                Debug.LogFormat($"{nameof(LevelInterfaceManager)}::Initializing In Run");

                // The activeSelf check keeps an already visible HUD from being pushed, and so
                // listed, a second time.
                if (!LevelHud.activeSelf)
                {
                    PushScreen(LevelHud);
                }

                // The start menu was never pushed, so it is hidden directly instead of popped.
                StartRunMenu.SetActive(false);

                AttemptTutorial();
            }

            /// <summary>
            /// Must run before any other method. It replaces each prefab reference with the object
            /// Load returns, and every later call relies on those objects.
            /// </summary>
            public void Initialize()
            {
                Debug.LogFormat($"{nameof(LevelInterfaceManager)}::Initializing");

                LevelReviveHud = Load(LevelReviveHud);
                LevelCompletedMenu = Load(LevelCompletedMenu);
                LevelFailedMenu = Load(LevelFailedMenu);
                StartRunMenu = Load(StartRunMenu);
                LevelHud = Load(LevelHud);
                TutorialHud = Load(TutorialHud);
                RateUsHud = Load(RateUsHud);
                PauseHud = Load(PauseHud);
                SettingsMenu = Load(SettingsMenu);
                QuitHud = Load(QuitHud);
                SkinsScreen = Load(SkinsScreen);
                SkinConditionScreen = Load(SkinConditionScreen);
            }

            GameObject Load(GameObject target)
            {
                // The chain ends with SetActiveState(false), the same call InitializeForRun uses
                // to hide screens. Each screen therefore starts hidden until it is pushed.
                return GameUtilities.InstantiateEntity.Perform(target)
                               .InitializeAll()
                               .SetActiveState(false);
            }

            void AttemptTutorial()
            {
                // Level index zero is treated as the tutorial level. No other level sets
                // tutorialActive.
                if (Run.GetComponent<LevelFunnelManager>().LevelList.CurrentLevel == 0)
                {
                    tutorialActive = true;
                    TutorialHud.SetActive(true);
                }
            }

            //==========================================================================
            // Quit Logic
            //==========================================================================            

            public void HandleQuitScreen()
            {
                // Pushes the quit screen and then translates its three labels into Chinese. A
                // label changed by one check no longer matches the English text of the checks
                // after it.
                PushScreen(QuitHud);
                var textLists = QuitHud.GetComponentsInChildren<Text>();
                for (int i = 0; i < textLists.Length; i++)
                {
                    Debug.Log(textLists[i].text + "++++++++QuitHud8888888*************");
                    if ("DO YOU WANT TO QUIT?" == textLists[i].text)
                    {
                        textLists[i].text = "你想要退出？";
                    }
                    if ("YES" == textLists[i].text)
                    {
                        textLists[i].text = "确定";
                    }
                    if ("NO" == textLists[i].text)
                    {
                        textLists[i].text = "取消";
                    }
                }
            }

            public void HandleBackButton()
            {
                // With nothing stacked and no message open, the back press opens the quit screen.
                if(!ArePopupsOpen())
                {
                    HandleQuitScreen();
                }
                else if(noInternetHUDActive)
                {
                    // The no-internet message takes priority over every stacked screen.
                    // Subscribers are expected to close it, and NoInternetHudHidden then clears
                    // the flag.
                    CloseNoInternetHUD();
                }
                else if (activeScreens.Count == 1 && (activeScreens[0].name.Equals(SettingsMenu.name) || activeScreens[0].name.Equals(QuitHud.name) || activeScreens[0].name.Equals(SkinsScreen.name) || activeScreens[0].name.Equals(SkinConditionScreen.name)))
                {
                    Instance.PopScreen();
                }
                else if (activeScreens.Count == 1)
                {
                    // Any other single screen, such as LevelHud alone or a completion menu that
                    // replaced the HUD, ignores the back press.
                    return;
                }
                else
                {
                    // With two or more screens stacked, an active revive screen is told about the
                    // back press first. The checks below still run after it.
                    if (LevelReviveHud.activeSelf)
                    {
                        LevelReviveHud.GetComponent<ReviveScreen>().BackClicked();
                    }

                    // A visible settings or skins overlay blocks this shortcut, so the press falls
                    // through to the generic pop and closes the overlay instead.
                    if (LevelCompletedMenu.activeSelf && !SettingsMenu.activeSelf && !SkinsScreen.activeSelf)
                    {
                        RunManager.Instance.StartNextLevel();
                    }

                    else if (LevelFailedMenu.activeSelf && !SettingsMenu.activeSelf)
                    {
                        // Retrying the level follows the same settings guard as the completion
                        // menu.
                        RunManager.Instance.InitializeRetryRun();
                    }

                    // The rate-us screen handles its own back press, so the generic pop runs only
                    // when it is not visible. Neither follows a level action above, which has already
                    // reset the stack.
                    else if (RateUsHud.activeSelf)
                    {
                        RateUsHud.GetComponent<HyperCasual.PsdkSupport.RateUsHud>().BakcButtonClicked();
                    }
                    else
                    {
                        // In every remaining case, the top screen is closed.
                        Instance.PopScreen();
                    }
                }
            }

            public void ShowNoInternetConnectionMessage()
            {
                noInternetHUDActive = true;
                // The message is shown through the static NoInternetHUD class and is never placed
                // on the screen stack.
                NoInternetHUD.Show();
            }

            public void NoInternetHudHidden()
            {
                noInternetHUDActive = false;
            }

            public void EnablePauseButton()
            {
                // Forwards to the HUD's EnableCanvasGroup component. The method expects LevelHud
                // to carry one, since GetComponent returns null otherwise.
                LevelHud.GetComponent<EnableCanvasGroup>().EnableButton();
            }
        }
    }
}
