// The popup prefabs of the account and content popups, as their prefab files held them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Player
{
    /// <summary>
    /// The popup prefabs of the account and content popups as their prefab files held
    /// them, where the engine's blank prefab would not do: the popup's script, its arrays (one
    /// blank child per entry), the sub-lists with their scripts and row templates (inactive), and
    /// the badges the count labels sit on. Resources.Load keeps one prefab per path, so this fills
    /// the prefabs that PopupTools instantiates; it adds nothing to a prefab that holds its script.
    /// </summary>
    public static class PopupPrefabs
    {
        public static void Build()
        {
            Popup<PopupSettings>("PopupSettings", p =>
            {
                Scenes.Fill(p, "enabledIcons", 3);
                Scenes.Fill(p, "disabledIcons", 3);
                Scenes.Fill(p, "allBGM", 2);
                Scenes.Fill(p, "allSoundEffect", 2);
                Scenes.Fill(p, "allPushNoti", 2);
                Choice(Get<UICheckbox[]>(p, "allBGM"), "OnActiveBGM", "");
                Choice(Get<UICheckbox[]>(p, "allSoundEffect"), "OnActivateSoundEffects", "");
                Choice(Get<UICheckbox[]>(p, "allPushNoti"), "OnActivateNotification", "");
                Choice(new[] { Get<UICheckbox>(p, "graphicFrameLow"), Get<UICheckbox>(p, "graphicFrameMid"), Get<UICheckbox>(p, "graphicFrameHigh") },
                    "OnActivateGraphicsLow", "OnActivateGraphicsMid", "OnActivateGraphicsHigh");
            });
            Popup<PopupSafe>("PopupSafe", p => Move(Get<PopupSafeInterface>(p, "safeInterface"), "confirmBtn", "confirmBtnLabel"));
            Popup<PopupProfilePMCR>("PopupProfilePMCR", p => Scenes.Fill(p, "vipGrades", 3));
            Popup<PopupVIPInfo>("PopupVIPInfo", p =>
            {
                Scenes.Fill(p, "vipGradeColor", 4, Color.white, Color.yellow, Color.cyan, Color.magenta);
                Scenes.Fill(p, "dayRewards", 7);
                foreach (string gauge in new[] { "percentGauge1", "percentGauge2" })
                    Scenes.Fill(Get(p, gauge), "gauges", 3, Get<GameObject>(Get(p, gauge), "obj").transform);
                Scenes.Fill(p, "vipBetPointInfos", 3);
                Scenes.Fill(p, "vipAttendanceRewardInfo", 3);
                foreach (object info in (IEnumerable)Get(p, "vipAttendanceRewardInfo"))
                    Scenes.Fill(info, "days", 7, Get<UILabel>(info, "sum").transform.parent);
            });
            Popup<PopupVIPUpgrade>("PopupVIPUpgrade", p =>
            {
                foreach (string panel in new[] { "upgrade", "stayOrDown" })
                    Scenes.Fill(Get(p, panel), "vipGrade", 3, Get<GameObject>(Get(p, panel), "obj").transform);
            });
            Popup<PopupVIPCheerUp>("PopupVIPCheerUp", p =>
            {
                Scenes.Fill(p, "vipIcons", 3);
                Scenes.Fill(p, "percentGauges", 3);
            });
            foreach (string name in new[] { "PopupPokerchipGuide", "PopupPokerchipGuide_free" })
            {
                Popup<PopupPokerchipGuide>(name, p =>
                {
                    Scenes.Fill(p, "leftRefillCountText", 2);
                    Scenes.Fill(p, "refillOnOff", 2);
                    Scenes.Fill(p, "safeOnOff", 2);
                });
            }
            Popup<PopupMessageCenterPMCR>("PopupMessageCenterPMCR", p =>
            {
                Badge(p, "noteItemCountLabel", "noteBadge");
                Badge(p, "giftItemCountLabel", "giftBadge");
                PopupNotePMCR notes = Get<GameObject>(p, "noteSet").AddComponent<PopupNotePMCR>();
                PopupNoteItemPMCR note = Row<PopupNoteItemPMCR>(notes, "confirmedNoteIcon", "contentsSet");
                Move(note, "contentsSet", "contentsLabel");
                PopupGiftPMCR gifts = Get<GameObject>(p, "giftSet").AddComponent<PopupGiftPMCR>();
                Row<PopupGiftItemPMCR>(gifts);
            });
            Popup<PopupQuestHandler>("PopupQuest", p =>
            {
                PopupMissionList missions = Scenes.Part(p.gameObject, "missionList").AddComponent<PopupMissionList>();
                Get<GameObject>(missions, "noMissionSet").SetActive(false);
                Label(Get<GameObject>(missions, "noMissionSet"), "진행할 수 있는 미션이 없습니다.");
                PopupQuestItem quest = Row<PopupQuestItem>(missions);
                Move(quest, "normalSet", "title", "count", "icon", "rewardLabel", "progressBar", "getRewardButton");
                Move(quest, "completedSet", "titleGray", "iconGray", "rewardGrayLabel");
            });
            Popup<PopupCommonForm>("PopupCommonForm", p =>
            {
                Scenes.Fill(p, "arrayTextLineSet", 5);
                int[] lines = { 1, 2, 3, 2, 3 };
                object[] sets = ((IList)Get(p, "arrayTextLineSet")).Cast();
                for (int i = 0; i < sets.Length; i++)
                {
                    Set(sets[i], "textLineStyle", (PopupCommonForm.TextLineFormFlag)i);
                    Scenes.Fill(sets[i], "textLabelArray", lines[i], Get<GameObject>(sets[i], "textLineSet").transform);
                }
                Move(p, "centerButtonSet", "centerButtonTextLabel", "centerButtonFrameSprite");
                Move(p, "leftRightButtonSet", "leftButtonTextLabel", "leftButtonFrameSprite", "rightButtonTextLabel", "rightButtonFrameSprite");
            });
        }

        static object[] Cast(this IList list)
        {
            object[] items = new object[list.Count];
            list.CopyTo(items, 0);
            return items;
        }

        /// <summary>The prefab with its script, built once per load of the resources.</summary>
        static void Popup<T>(string prefab, Action<T> build) where T : Component
        {
            GameObject go = Resources.Load("Prefabs/Popup/" + prefab) as GameObject;
            if (go == null || go.GetComponent(typeof(T).Name) != null)
                return;
            build(go.AddComponent<T>());
        }

        /// <summary>
        /// The check boxes of one choice (a setting's "on" and "off" boxes, or the frame rates): each
        /// sends its state to the popup's handler (an "off" box sends none), and they form a group
        /// where one is always chosen.
        /// </summary>
        static void Choice(UICheckbox[] boxes, params string[] handlers)
        {
            for (int i = 0; i < boxes.Length; i++)
            {
                boxes[i].functionName = handlers[i];
                boxes[i].optionCanBeNone = false;
                boxes[i].gameObject.AddComponent<ChoiceBox>().group = boxes;
            }
        }

        /// <summary>The count label sits on its badge, which hides with a count of 0.</summary>
        static void Badge(Component popup, string label, string badge)
        {
            Get<UILabel>(popup, label).transform.parent = Scenes.Part(popup.gameObject, badge).transform;
        }

        /// <summary>The row template of a list (inactive, as AddItem shows each copy), with its parts off that start off.</summary>
        static TItem Row<TItem>(Component list, params string[] offParts) where TItem : Component
        {
            GameObject template = Get<GameObject>(list, "itemPrefab");
            template.name = typeof(TItem).Name;
            TItem row = template.AddComponent<TItem>();
            foreach (string part in offParts)
                Get<GameObject>(row, part).SetActive(false);
            template.SetActive(false);
            return row;
        }

        /// <summary>Parts of a script's object that sit inside another of its parts (shown and hidden with it).</summary>
        static void Move(Component owner, string into, params string[] parts)
        {
            Transform target = Get<GameObject>(owner, into).transform;
            foreach (string part in parts)
            {
                object value = Get(owner, part);
                Transform t = value is GameObject ? ((GameObject)value).transform : ((Component)value).transform;
                t.parent = target;
            }
        }

        /// <summary>The text a part of the prefab shows.</summary>
        static void Label(GameObject part, string text)
        {
            Scenes.Part(part, "label").GetComponent<UILabel>().text = text;
        }

        static object Get(object owner, string field)
        {
            return Field(owner.GetType(), field).GetValue(owner);
        }

        static T Get<T>(object owner, string field)
        {
            return (T)Get(owner, field);
        }

        static void Set(object owner, string field, object value)
        {
            Field(owner.GetType(), field).SetValue(owner, value);
        }

        static FieldInfo Field(Type type, string name)
        {
            return Scenes.FindField(type, name);
        }
    }

    /// <summary>
    /// A check box of a choice in a popup prefab. NGUI's event receiver, which the prefab held, is
    /// set by code in the stand-in and not copied with the prefab: the copy sets it when it starts
    /// (the popup, its parent), as NGUI sends nothing before then. Checking it clears the other
    /// boxes of its group, as NGUI's radio group does.
    /// </summary>
    public class ChoiceBox : MonoBehaviour
    {
        public UICheckbox[] group;

        void Start()
        {
            UICheckbox box = GetComponent<UICheckbox>();
            box.eventReceiver = transform.parent.gameObject;
            box.onStateChange = on =>
            {
                foreach (UICheckbox other in group)
                {
                    if (on && other != box)
                        other.isChecked = false;
                }
            };
        }
    }
}
