/*
 * Drives an in-game category menu. Each entry pairs a checkbox button, an optional submenu and a
 * category number. On Start, SetInfo labels each button with its category's max bet, checks the
 * current room's category and shows that entry's submenu. Choosing a different category, or
 * finding a room, asks GameMain to exit with a reservation to join another room; creating a room
 * exits with a reservation to create one in the last category. Each lookup scans the array and
 * acts on the first matching entry.
 */
using System;
using System.Collections.Generic;
using DrareVo.Common;
using UnityEngine;
using Lordedor.Protocol;
using DataPool;
using Lordedor.Protocol.Category;
using KLP;

public class SelectCategory : MonoBehaviour
{
	[Serializable]
	public class CategoryButton
	{
		public GameObject button; // 인원 선택 버튼
		public GameObject submenu; // 방 선택 버튼들(방 찾기, 방 생성하기)
		public int categoryNum; // 인원 수
	}
	public CategoryButton[] categoryButtons;

	private void Start()
	{
		SetInfo();
	}

	/// <summary>
	/// Returns the first checked entry's number, or 0 when the array is null or nothing is checked;
	/// HandleFindOtherRoom reads 0 as "use the last category".
	/// </summary>
	private int GetSelectedCategory()
	{
		if (categoryButtons == null)
			return 0;

		for (int i = 0; i < categoryButtons.Length; ++i)
		{
			if (categoryButtons[i].button != null)
			{
				UICheckbox ck = categoryButtons[i].button.GetComponent<UICheckbox>();
				if (ck != null)
				{
					if (ck.isChecked)
						return categoryButtons[i].categoryNum;
				}
			}
		}

		return 0;
	}
	private void SelectButton(uint defaultCategory)
	{
		if (categoryButtons == null)
			return;

		for (int i = 0; i < categoryButtons.Length; ++i)
		{
			if (categoryButtons[i].button != null && categoryButtons[i].categoryNum == defaultCategory)
			{
				UICheckbox ck = categoryButtons[i].button.GetComponent<UICheckbox>();
				if (ck != null)
				{
					ck.isChecked = true;
					break;
				}
			}
		}
	}

	/// <summary>
	/// Writes the same text into every label under the matching button, inactive ones included, and
	/// stops after the first match.
	/// </summary>
	private void SetButtonLabel(int category, string text)
	{
		if (categoryButtons == null)
			return;

		for (int i = 0; i < categoryButtons.Length; ++i)
		{
			if (categoryButtons[i].button != null && categoryButtons[i].categoryNum == category)
			{
				UILabel[] labels = categoryButtons[i].button.GetComponentsInChildren<UILabel>(true);
				if (labels != null)
				{
					for (int j = 0; j < labels.Length; ++j)
					{
						labels[j].text = text;
					}
					break;
				}
			}
		}
	}

	/// <summary>
	/// 방 만들기 버튼 클릭
	/// </summary>
	public void OnClickCreateRoom()
	{
		GameMain main = GameModule.GameMain;
		if (main != null)
		{
			var roomID = GameDataMan.Instance.GetRoomID();
			roomID.Category = (int)GameDataMan.Instance.GetLastGCategory();
			roomID.Index = 0;
			main.OnClickExitGame(Room.EXIT_TYPE.RESERVE_CREATE_ROOM, roomID);
		}
	}

	/// <summary>
	/// 방 찾기 버튼 클릭
	/// </summary>
	private void OnClickFindOtherRoom()
	{
		HandleFindOtherRoom();
	}

	/// <summary>
	/// "방 찾기" 버튼 / 인원수 버튼을 눌렀을 때
	/// </summary>
	private void HandleFindOtherRoom()
	{
		GameMain main = GameModule.GameMain;
		if (main != null)
		{
			var roomID = GameDataMan.Instance.GetRoomID();
			// The category checked: another one after a category button, else the room's own.
			int selectedCategory = GetSelectedCategory();
			roomID.Category = (selectedCategory > 0) ? selectedCategory : (int)GameDataMan.Instance.GetLastGCategory();
			main.OnClickExitGame(Room.EXIT_TYPE.RESERVE_JOIN_OTHERROOM, roomID);
		}
	}

	public void SetInfo()
	{
		// 1. 갈비뼈 버튼에 text 설정
		List<Room.CategoryInfo> categoryInfos = GameDataMan.Instance.GetCategories();

		for( int i=0; i< categoryInfos.Count; i++ )
		{
			Room.CategoryInfo c = categoryInfos[i];

            string format = SettingSystem.Instance.Localize("GameCommon.SelectCategoryButtonFormat");
            // An empty result, or the key returned unchanged, counts as a missing translation, so
            // "Max {0}" is used instead.
            if (string.IsNullOrEmpty(format) || format == "GameCommon.SelectCategoryButtonFormat")
                format = "Max {0}";
            string strMaxBet = CommonTools.MoneyFormat(c.Entry.MaxBet);
            string text = string.Format(format, strMaxBet);
			SetButtonLabel(c.Category, text);
		}

		// 2. 지금 게임룸의 돈 설정에 맞춰 check해줌
		uint currentCategory = GameDataMan.Instance.GetRoomCategory();
		SelectButton(currentCategory);
		ShowSubMenu(currentCategory, true);
	}

	/// <summary>
	/// 5, 4, 3, 2, 1 버튼(갈비뼈 버튼) 클릭
	/// </summary>
	public void OnClickCategoryButton()
	{
		int selectedCategory = GetSelectedCategory();
		uint currentCategory = GameDataMan.Instance.GetRoomCategory();
		// Comparing int with uint widens both to long. If nothing is checked and the room is
		// category 3, then 0 != 3, so a find with the last category follows.
		if (selectedCategory != currentCategory)
		{
			HandleFindOtherRoom();
		}
	}

	/// <summary>
	/// Only changes the first entry whose number matches and which has a submenu; other submenus
	/// keep their state.
	/// </summary>
	private void ShowSubMenu(uint category, bool show)
	{
		if (categoryButtons == null) return;

		for (int i = 0; i < categoryButtons.Length; ++i)
		{
			if (categoryButtons[i].submenu != null)
			{
				if (categoryButtons[i].button != null && categoryButtons[i].categoryNum == category)
				{
					categoryButtons[i].submenu.SetActive(show);
					break;
				}
			}
		}
	}
}
