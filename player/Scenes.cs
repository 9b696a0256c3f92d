// The player's scene list (stand-in host code): the build order Unity's build settings would hold.
using System;
using UnityEngine;

public static class Scenes
{
    // registers a builder for every scene name the code loads; build index 0 is the main menu
    public static void RegisterAll()
    {
        Host.RegisterScene("MainMenu", Menus.MainMenu);
        Host.RegisterScene("LevelSelect", () => Menus.LevelSelect(1));
        for (int c = 2; c <= 6; c++)
        {
            int chapter = c;
            Host.RegisterScene("LevelSelect" + c, () => Menus.LevelSelect(chapter));
        }
        Host.RegisterScene("LevelSelectChristmas", Menus.LevelSelectChristmas);
        for (int n = 1; n <= 27; n++)
        {
            int room = n;
            Host.RegisterScene("Story" + n, () => Rooms.Story(room));
        }
        Host.RegisterScene("Event01", Rooms.Event01);
        Host.RegisterScene("Game", Menus.Game);
        Host.RegisterScene("Loading", Menus.Loading);
        Host.RegisterScene("Store", Menus.Store);
        Host.RegisterScene("Settings", Menus.Settings);
        Host.RegisterScene("SpecialDeal", Menus.SpecialDeal);
        Host.RegisterScene("Language", Menus.Language);
        Host.RegisterScene("RateApp", Menus.RateApp);
        Host.RegisterScene("MoreGames", Menus.MoreGames);
        Host.RegisterScene("Events", Menus.Events);
        Host.RegisterScene("UnplugDevices", Rooms.UnplugDevices);
        Host.RegisterScene("UnclogPipes", Rooms.UnclogPipes);
        Host.RegisterScene("DigADrain", Rooms.DigADrain);
        Host.RegisterScene("DigADrainRoom7", Rooms.DigADrainRoom7);
    }
}
