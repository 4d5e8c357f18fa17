// The host's part: builds the scene, then reads one command a line from standard input, each a tap of the player
// or an event of the game, calls the handler that Unity's input or the game would call, and prints what is shown.
using System;
using System.Collections.Generic;
using System.Linq;
using CoinRush.Components;
using CoinRush.Example;
using CoinRush.Skins;
using CoinRush.UIComponents;
using UnityEngine;

const string Commands = "commands: start, pause, settings, rate, skins, skin N, toggle, back, complete, die, fail, offline, pauseon";
var scene = new Scene();
var ui = scene.Interface;
Print();
for (string line; (line = Console.ReadLine()) != null;)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    Console.WriteLine("> " + line.Trim());
    switch (words.FirstOrDefault())
    {
        case "start": ui.InitializeInRun(); break;
        case "pause": ui.HandlePause(); break;
        case "settings": ui.HandleSettings(); break;
        case "rate": ui.HandleRateUs(); break;
        case "skins": ui.HandleSkinScreen(); break;
        case "skin" when words.Length == 2 && int.TryParse(words[1], out var n) && scene.SkinViews.ElementAtOrDefault(n) is { } view:
            view.OnClick(); break;
        case "toggle" when ui.SettingsMenu.GetComponentInChildren<SkinUnlockToggle>() is { } toggle:
            toggle.Toggle(); break;
        case "back": ui.HandleBackButton(); break;
        case "complete": ui.ShowLevelCompletedMenu(); break;
        case "die": ui.HandleRunRevive(); break;
        case "fail": ui.HandleRunFailed(); break;
        case "offline": ui.ShowNoInternetConnectionMessage(); break;
        case "pauseon": ui.EnablePauseButton(); break;
        default: Console.WriteLine(Commands + " (skin N and toggle tap what is shown)"); continue;
    }
    Print();
}

// Each shown screen, beneath first, with the labels the player can read.
void Print()
{
    var screens = new List<GameObject> { ui.StartRunMenu };
    screens.AddRange(ui.activeScreens);
    screens.Add(ui.TutorialHud);
    screens.Add(scene.NoInternetMessage);
    foreach (var screen in screens.Where(s => s.activeInHierarchy))
    {
        Console.WriteLine($"  {screen.name.Replace("(Clone)", "")}: {string.Join(" | ", Scene.Labels(screen))}");
        var hud = screen.GetComponent<EnableCanvasGroup>();
        if (hud != null) Console.WriteLine("    pause button " + (hud.pauseButton.interactable ? "usable" : "not usable"));
        if (screen.GetComponent<SkinsManager>() == null) continue;
        foreach (var (view, i) in scene.SkinViews.Select((v, i) => (v, i)))
            Console.WriteLine($"    skin {i} {view.name}: {(view.GetSkinState() ? "unlocked" : "locked")}{(view.GetSelected() ? ", selected" : "")}");
    }
}
