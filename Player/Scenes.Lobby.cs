// The scenes of the start and the lobby: intro (sign-in), Loading (between scenes) and lobby (the
// channel list), as their scene files held them.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Player
{
    public static partial class Scenes
    {
        static partial void AddLobbyScenes(Dictionary<string, Action> scenes)
        {
            scenes["intro"] = Intro;
            scenes["Loading"] = Loading;
            scenes["lobby"] = Lobby;
        }

        static void Intro()
        {
            UIRootWithCamera();
            LocalizationRoot();
            Root("Intro", typeof(Intro), typeof(SelleDorUtils));
        }

        static void Loading()
        {
            UIRootWithCamera();
            Root("LoadingStage", typeof(LoadingStage));
            Root("GameLoadingStage", typeof(GameLoadingStage));
        }

        /// <summary>
        /// The lobby: LobbyMain swaps the lobby panel and the daily bonus panel. The channel list and the
        /// tutorial, which the panel names, are roots of the scene.
        /// </summary>
        static void Lobby()
        {
            UIRootWithCamera();
            Root("LobbyMain", typeof(LobbyMain));
            Root("LobbyUI", typeof(LobbyUI));
            var dailyBonus = Root("DailyBonus", typeof(DailyBonus)).GetComponent<DailyBonus>();
            Fill(dailyBonus, "dayCards", 7);
            Fill(dailyBonus, "dayRewardLabels", 7);

            ChannelList(Root("ChannelUI", typeof(ChannelUI)).GetComponent<ChannelUI>());

            var tutorial = Root("LobbyTutorial", typeof(LobbyTutorial)).GetComponent<LobbyTutorial>();
            var steps = Child(tutorial.gameObject, "tutorial");
            Set(tutorial, "tutorial", steps);
            Fill(tutorial, "stepArr", 5);
            foreach (var step in (GameObject[])FindField(typeof(LobbyTutorial), "stepArr").GetValue(tutorial))
                step.transform.parent = steps.transform;
        }

        /// <summary>
        /// The channel list: two tabs (0 the Baccarat channels, 1 the recommended games), each with its
        /// checkbox (its "Background" sprite), decoration, draggable content and the item grid inside it,
        /// and the item prefab of each tab.
        /// </summary>
        static void ChannelList(ChannelUI channelUI)
        {
            const int tabs = 2;
            Fill(channelUI, "channelClassName", tabs, "Baccarat", "RecommendGame");
            Fill(channelUI, "gameLineColors", tabs, new Color(0.96f, 0.69f, 0.25f), new Color(0.35f, 0.65f, 0.95f));
            Fill(channelUI, "gameColors", tabs, new Color(0.2f, 0.1f, 0.05f), new Color(0.05f, 0.1f, 0.2f));
            Fill(channelUI, "tabCheckboxes", tabs);
            Fill(channelUI, "tabInactivesForDepth", tabs);
            Fill(channelUI, "tabDecosActive", tabs);
            Fill(channelUI, "tabContents", tabs);
            Fill(channelUI, "channelItemContainers", tabs);
            Fill(channelUI, "baccaratActiveBgSpiteNames", 3, "channel_bg_on_1", "channel_bg_on_2", "channel_bg_on_3");
            Fill(channelUI, "baccaratInactiveBgSpiteNames", 3, "channel_bg_off_1", "channel_bg_off_2", "channel_bg_off_3");
            Fill(channelUI, "itemPrefabs", tabs, BaccaratChannelItem(), RecommendedGameItem());

            var checkboxes = (UICheckbox[])FindField(typeof(ChannelUI), "tabCheckboxes").GetValue(channelUI);
            var contents = (GameObject[])FindField(typeof(ChannelUI), "tabContents").GetValue(channelUI);
            var containers = (Transform[])FindField(typeof(ChannelUI), "channelItemContainers").GetValue(channelUI);
            for (int i = 0; i < tabs; i++)
            {
                Part(checkboxes[i].gameObject, "Background", typeof(UISprite));
                containers[i].parent = contents[i].transform;
            }
        }

        /// <summary>The popup prefabs that the scenes' popups are made from (PopupPrefabs; made once per load of the resources).</summary>
        static void CommonFormPrefab()
        {
            PopupPrefabs.Build();
        }

        /// <summary>A Baccarat channel item: its title, minimum entry, tier stars ("On"/"Off" each) and "On"/"Off" faces.</summary>
        static GameObject BaccaratChannelItem()
        {
            var prefab = EngineHost.Placeholder("BaccaratChannelItem", null);
            var item = prefab.AddComponent<ChannelItem>();
            Part(prefab, "On");
            Part(prefab, "Off");
            Fill(item, "stars", 5);
            foreach (var star in (GameObject[])FindField(typeof(ChannelItem), "stars").GetValue(item))
            {
                Part(star, "On");
                Part(star, "Off");
            }
            return prefab;
        }

        /// <summary>A recommended game banner: its image from a URL.</summary>
        static GameObject RecommendedGameItem()
        {
            var prefab = EngineHost.Placeholder("RecommendedGameItem", null);
            prefab.AddComponent<ChannelItem>();
            return prefab;
        }

        /// <summary>A reference the scene file held to an object of the scene that is not a root.</summary>
        static void Set(Component script, string field, object value)
        {
            FindField(script.GetType(), field).SetValue(script, value);
        }

        /// <summary>An object of the scene under another, carrying the given scripts.</summary>
        static GameObject Child(GameObject parent, string name, params Type[] scripts)
        {
            var go = new GameObject(name);
            go.transform.parent = parent.transform;
            foreach (var t in scripts)
                go.AddComponent(t);
            return go;
        }
    }
}
