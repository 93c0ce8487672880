using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Lobby안의 페이지속에서 현재 페이지를 체크한다.
/// </summary>
public class LobbyPage : MonoBehaviour
{
    /// <summary>
    /// 각 페이지 정의
    ///우의 3개 페이지만 체크하면됨
    /// 좌측1개의 페이지는 인원이 없을수있으니 -1부터 시작
    /// </summary>
    private enum PageName
    {
        /// <summary>
        /// MinPage and MaxPage are bounds only. FindPageName checks EventPage through PeoplePage.
        /// </summary>
        MinPage = -2,
        EventPage = -1,
        GamePage = 0,
        PeoplePage = 1,
        MaxPage = 2,
    };


    [SerializeField]
    public UIDraggablePanel dragPanel;

    [HideInInspector]
    //현재 윈도우위에 위치한 페이지
    private List<PageName> curPage = null;

    void Start()
    {
        if (dragPanel != null)
        {
            //panel drag 이벤트 등록
            dragPanel.onDragFinished += OnDragFinished;
        }

        //기본은 게임페이지이다.
        curPage = new List<PageName>();
        curPage.Add(PageName.GamePage);
    }
    void OnDestroy()
    {
        if (dragPanel != null)
        {
            //이벤트 제거
            dragPanel.onDragFinished -= OnDragFinished;
        }
    }

    void OnDragFinished()
    {
        if (dragPanel == null || dragPanel.panel == null)
            return;

        List<PageName> cur =
            FindPageName(dragPanel.panel.clipRange.x, dragPanel.panel.clipRange.z);

        // An empty result keeps the previous page list.
        if (cur == null || cur.Count == 0)
            return;

        curPage = cur;
    }

    /// <summary>
    /// 현재 윈도우위에 걸리는 페이지를 찾는다.
    /// width는 cliprange의 z값(윈도우 넓이)
    /// </summary>
    List<PageName> FindPageName(float windowLeft, float width)
    {
        List<PageName> rtn = new List<PageName>();

        //현재 보여지는 페이지를 찾는다.
        for (int i = (int)PageName.MinPage + 1; i < (int)PageName.MaxPage; ++i)
        {
            float left = i * width;
            float right = i * width + width;

            //페이지의 시작부분이 윈도우에 포함되는지
            if (windowLeft <= left && left < windowLeft + width)
            {
                rtn.Add((PageName)i);
                continue;
            }

            //페이지의 끝부분이 윈도우에 포함되는지
            if (windowLeft < right && right <= windowLeft + width)
            {
                rtn.Add((PageName)i);
            }
        }

        return rtn;
    }
}
