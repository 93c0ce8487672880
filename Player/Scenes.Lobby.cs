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
            Root("Intro", typeof(Intro), typeof(SelleDorUtils));
        }

        static void Loading()
        {
            UIRootWithCamera();
            Root("LoadingStage", typeof(LoadingStage));
            Root("GameLoadingStage", typeof(GameLoadingStage));
        }

        /// <summary>
        /// The lobby: LobbyMain swaps the lobby panel (the channel list and the tutorial inside it) and
        /// the daily bonus panel.
        /// </summary>
        static void Lobby()
        {
            UIRootWithCamera();
            Root("LobbyMain", typeof(LobbyMain));
            var lobbyUI = Root("LobbyUI", typeof(LobbyUI)).GetComponent<LobbyUI>();
            var dailyBonus = Root("DailyBonus", typeof(DailyBonus)).GetComponent<DailyBonus>();
            Fill(dailyBonus, "dayCards", 7);
            Fill(dailyBonus, "dayRewardLabels", 7);

            var channelUI = Child(lobbyUI.gameObject, "ChannelUI", typeof(ChannelUI)).GetComponent<ChannelUI>();
            Set(lobbyUI, "channelUI", channelUI);
            ChannelList(channelUI);

            var tutorial = Child(lobbyUI.gameObject, "LobbyTutorial", typeof(LobbyTutorial)).GetComponent<LobbyTutorial>();
            Set(lobbyUI, "lobbyTutorial", tutorial);
            Fill(tutorial, "stepArr", 5);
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

        /// <summary>A blank part of a placeholder or prefab (asked for a component, it gets one).</summary>
        static GameObject Part(GameObject parent, string name, params Type[] scripts)
        {
            var go = EngineHost.Placeholder(name, parent.transform);
            foreach (var t in scripts)
                go.AddComponent(t);
            return go;
        }
    }
}
