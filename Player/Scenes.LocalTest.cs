// The developer's local test screen (scene "localtest"), as its scene file held it: the screen's
// script, whose typed fields, buttons and message label the scene wiring gives as blank children.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Player
{
    public static partial class Scenes
    {
        static partial void AddLocalTestScene(Dictionary<string, Action> scenes)
        {
            scenes["localtest"] = LocalTestScene;
        }

        /// <summary>
        /// The screen stays over the scenes it opens: its handlers still run in the game scene (the
        /// room snapshot) and its OnDestroy closes the connection.
        /// </summary>
        static void LocalTestScene()
        {
            UIRootWithCamera();
            LocalizationRoot();
            var screen = Root("LocalTest", typeof(Game.LocalTest));
            UnityEngine.Object.DontDestroyOnLoad(screen);
        }
    }
}
