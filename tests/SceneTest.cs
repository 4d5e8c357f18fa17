/*
 * Resets what outlives a scene (PlayerPrefs, the interface manager's completion count and static
 * Instance, the new-skins flag), then builds a fresh Scene for each test. Standard output goes
 * into Host so tests read host calls line by line, and the log is discarded. Tests in this
 * assembly run one at a time because that state and Console's writers are shared by the whole
 * process.
 */
using System;
using System.IO;
using System.Linq;
using CoinRush.Components;
using CoinRush.Example;
using CoinRush.Skins;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CoinRush.Tests
{
    // Each test builds the example's scene from a known start: the code keeps its state in statics and PlayerPrefs.
    public abstract class SceneTest
    {
        protected readonly StringWriter Host = new StringWriter();
        protected readonly Scene Scene;

        protected SceneTest()
        {
            PlayerPrefs.DeleteAll();
            LevelInterfaceManager.completeNum = 0;
            typeof(LevelInterfaceManager).GetProperty(nameof(LevelInterfaceManager.Instance)).SetValue(null, null);
            SkinsState.instance.HasNewSkins = false;
            Console.SetOut(Host);
            Console.SetError(TextWriter.Null);
            Scene = new Scene();
        }

        protected LevelInterfaceManager Ui => Scene.Interface;
        protected LevelList Levels => Scene.Run.GetComponent<LevelFunnelManager>().LevelList;
        protected string[] HostCalls => Host.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries);

        protected static bool Shown(GameObject screen, string child) =>
            screen.GetComponentsInChildren<Transform>().Any(t => t.name == child);

        // The screen stack, with its top screen shown.
        protected void Stack(params GameObject[] screens)
        {
            Assert.Equal(screens, Ui.activeScreens);
            // The top screen must be active itself; an empty stack skips this check.
            Assert.True(screens.Length == 0 || screens[^1].activeSelf);
        }
    }
}
