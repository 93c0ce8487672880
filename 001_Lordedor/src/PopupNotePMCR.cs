/*
 * Builds a scrolled list of notes and notices inside the message center popup from two server
 * responses, /notice_list and /msg_list, which Initialize requests together. Each response arrives
 * through a ContentsInfo event, and the two answer flags make the list build once, when the second
 * one lands, whichever that is. Notices get negative item keys (notice_no times -1) and keep their
 * read or delete state locally in PlayerPrefs as JSON. Notes use their positive message_srl and go
 * to the server to be read or deleted. An item with its contents open takes two grid cells, so
 * Reposition restacks the list after every open, close or delete.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using KLP;

public class PopupNotePMCR : PopupItemListBasePMCR<PopupNoteItemPMCR>
{
    private const string LP = "[PopupNotePMCR.";

    /// <summary>
    /// Raw answers are kept here until both have arrived; only OnAssignDisplayList reads them.
    /// </summary>
    Dictionary<string, object> noteList;
    Dictionary<string, object> noticeList;

    /// <summary>
    /// Each flag is set when its answer arrives, and both are cleared together once the pair is
    /// complete; if only one answer ever arrives, the list is not built.
    /// </summary>
    bool answerNoteList;
    bool answerNoticeList;

    /// <summary>
    /// Typed copy of one msg_info entry; inner_link_yn and read_yn are turned into bool by
    /// CommonTools.ConvertAPIBool.
    /// </summary>
    class NoteInfo
    {
        public string pdate;
        public long message_srl;
        public string title;
        public string strapline;
        public string contents;
        public long img_type;
        public string img_url;
        public bool inner_link_yn;
        public string link;
        public bool read_yn;
        public string reg_date;
        public string expiry_date;
        public long remain_time;
    }

    /// <summary>
    /// Typed copy of one notice_info entry, kept as strings. The state field does not come from the
    /// server: LoadNoticeState fills it from PlayerPrefs, and SaveNoticeState sets it.
    /// </summary>
    class NoticeInfo
    {
        public long notice_no;
        public string member_type;
        public string title;
        public string strapline;
        public string content;
        public string img_type;
        public string img_url;
        public string inner_link_yn;
        public string link;
        public string start_date;
        public string end_date;
        public string reg_date;
        public long remain_time;
        public string state;
    }

    /// <summary>
    /// Created in Initialize and refilled on each full build; it is the source for both looking up
    /// and saving notice states.
    /// </summary>
    List<NoticeInfo> NoticeInfoList;

    [SerializeField]
    int noteListMax = 20;

   [SerializeField]
   GameObject noNoteSet;
    [SerializeField]
    GameObject noContentsFrame;

    void Awake()
    {
        // The cached UIGrid supplies cellHeight for Reposition and lays out the items after a
        // build.
        this.grid = list.GetComponent<UIGrid>();
        if (0 >= this.noteListMax)
        {
            this.noteListMax = 1;
        }
    }

    protected override void OnEnable()
    {
        // When the message center popup is not active, no handlers are subscribed and
        // base.OnEnable is skipped as well.
        if (false == PopupBase<PopupMessageCenterPMCR>.IsActive) return;

        DrareVo.Common.NmSingleton<ContentsInfo>.Instance.OnAssignDisplayNoticeList += OnAssignDisplayNoticeList;
        DrareVo.Common.NmSingleton<ContentsInfo>.Instance.OnAssignDisplayNoteList += OnAssignDisplayNoteList;
        DrareVo.Common.NmSingleton<ContentsInfo>.Instance.OnAssignReadNote += OnAssignReadNote;
        DrareVo.Common.NmSingleton<ContentsInfo>.Instance.OnAssignDeleteNote += OnAssignDeleteNote;

        // 쪽지 리스트를 열 때 스크롤을 상단으로 올린다.
        if (null != this.dragPanel && null != itemList)
        {
            if (0 < itemList.Count)
            {
                this.dragPanel.SetDragAmount(0, 0, false);
            }
        }
        
        base.OnEnable();
    }

    protected override void OnDisable()
    {
        // These removals run unconditionally; removing a handler that was never added leaves a C#
        // event unchanged.
        DrareVo.Common.NmSingleton<ContentsInfo>.Instance.OnAssignDisplayNoticeList -= OnAssignDisplayNoticeList;
        DrareVo.Common.NmSingleton<ContentsInfo>.Instance.OnAssignDisplayNoteList -= OnAssignDisplayNoteList;
        DrareVo.Common.NmSingleton<ContentsInfo>.Instance.OnAssignReadNote -= OnAssignReadNote;
        DrareVo.Common.NmSingleton<ContentsInfo>.Instance.OnAssignDeleteNote -= OnAssignDeleteNote;
        base.OnDisable();
    }

    public void Initialize()
    {
        // The loading indicator stays up until OnAssignDisplayList runs. Responses reach this
        // class only through the ContentsInfo events subscribed in OnEnable, so the list can only
        // build while this component is enabled.
        ShowLoading(true);

        this.NoticeInfoList = new List<NoticeInfo>();

        Reset();
        
        KLPMessageMonoSingleton<SequenceContents>.Instance.APICall("/notice_list", KLPMessageMonoSingleton<SequenceContents>.Instance.OnNoticeList);
        KLPMessageMonoSingleton<SequenceContents>.Instance.APICall("/msg_list", KLPMessageMonoSingleton<SequenceContents>.Instance.OnDisplayNoteList);

    }

    void Reset()
    {
        noNoteSet.SetActive(false);

        // Puts the list back at its origin and turns dragging back on; the empty-state set stays
        // hidden until a build decides.
        this.list.transform.localPosition = new Vector3(0f, 0f, 0f);
        this.dragPanel.enabled = true;
    }

    /// <summary>
    /// Switches both empty-state objects together. When they are shown, the button inside is
    /// disabled while the client state is GameIn.
    /// </summary>
    void SetNoNote(bool _activation)
    {
        noNoteSet.SetActive(_activation);
        noContentsFrame.SetActive(_activation);

        if (_activation)
        {
            UIButton noteBtn = noNoteSet.GetComponentInChildren<UIButton>();
            CommonTools.SetButtonEnable(noteBtn, !(KLPMessageMonoSingleton<Sequence>.Instance.State == Sequence.ClientState.GameIn));
        }
    }

    void OnAssignDisplayNoteList(Dictionary<string, object> answer)
    {
        this.noteList = answer;
        answerNoteList = true;
        if (answerNoticeList)
        {
            answerNoticeList = false;
            answerNoteList = false;
            OnAssignDisplayList();
        }
    }

    /// <summary>
    /// Stacks the items downward from the origin in itemList order: a closed item moves the next
    /// one down by one cellHeight, an open one by two. With cellHeight 100 and items closed, open,
    /// closed, the y positions are 0, -100 and -300.
    /// </summary>
    void Reposition()
    {
        if (0 >= itemList.Count) return;
        
        Vector3 vec3Pos = Vector3.zero;
        Vector3 gridCellValue = new Vector3(0f, grid.cellHeight, 0f);

        foreach (PopupNoteItemPMCR item in itemList)
        {
            item.transform.localPosition = vec3Pos;
            if (false == item.IsContentsActivated())
            {
                vec3Pos -= gridCellValue;
            }
            else
            {
                vec3Pos -= (gridCellValue * 2);
            }
        }
    }

    /// <summary>
    /// A notice opens locally at once: key -7 toggles the item keyed -7 and marks notice 7 as read.
    /// NoticeCount only drops when the notice was not read before, so reopening it does not count
    /// twice.
    /// </summary>
    void OnRequestReadNote(PopupNoteItemPMCR.NoteKeyInfo _itemKeyInfo)
    {
        // 공지일 경우에는 음수 키값으로 날아온다.
        if (_itemKeyInfo.itemKey < 0)
        {
            OpenContents(_itemKeyInfo.itemKey);

            long request_notice_no = -1 * _itemKeyInfo.itemKey;
            NoticeInfo prior = NoticeInfoList.Find(item => item.notice_no.Equals(request_notice_no));
            bool wasRead = null != prior && prior.state == CommonTools.CheckState.read.ToString();
            SaveNoticeState(request_notice_no, CommonTools.CheckState.read.ToString());

            // 쪽지 미확인 한 건 지우기
            if (false == wasRead)
            {
                DrareVo.Common.NmSingleton<ContentsInfo>.Instance.NoticeCount--;
            }
        }
        else // 일반 쪽지일 경우
        {
            // A note opens only after /msg_read answers and OnAssignReadNote receives the
            // message_srl back.
            Hashtable data = new Hashtable();
            data.Add("pdate", _itemKeyInfo.pdate);
            data.Add("message_srl", _itemKeyInfo.itemKey);

            KLPMessageMonoSingleton<SequenceContents>.Instance.APICall("/msg_read", data, KLPMessageMonoSingleton<SequenceContents>.Instance.OnReadNote);
        }
    }

    void OnAssignReadNote(Dictionary<string, object> answer)
    {
        if (null == answer) return;

        // The answer's message_srl equals the positive key used for note items.
        long message_srl = Convert.ToInt64(answer["message_srl"]);
        OpenContents(message_srl);
    }

    /// <summary>
    /// Deleting a notice is local: the item is removed and the delete state is saved, so later
    /// builds skip it. Deleting a note waits for the /msg_del answer.
    /// </summary>
    void OnRequestDeleteNote(PopupNoteItemPMCR.NoteKeyInfo _itemKeyInfo)
    {
        if (_itemKeyInfo.itemKey < 0)
        {
            DeleteItem(_itemKeyInfo.itemKey);
            long request_notice_no = -1 * _itemKeyInfo.itemKey;
            SaveNoticeState(request_notice_no, CommonTools.CheckState.delete.ToString());
        }
        else
        {
            Hashtable data = new Hashtable();
            data.Add("pdate", _itemKeyInfo.pdate);
            data.Add("message_srl", _itemKeyInfo.itemKey);

            KLPMessageMonoSingleton<SequenceContents>.Instance.APICall("/msg_del", data, KLPMessageMonoSingleton<SequenceContents>.Instance.OnDeleteNote);
        }
    }

    void OnAssignDeleteNote(Dictionary<string, object> answer)
    {
        if (null == answer) return;

        long message_srl = Convert.ToInt64(answer["message_srl"]);
        DeleteItem(message_srl);
    }

    /// <summary>
    /// Writes the state of every notice in NoticeInfoList, not only the changed one, as
    /// {"notice":[{notice_no, state},...]} under a per-user key from GetStringConcatUSN; a null
    /// state is written as nonread. Each save replaces the whole stored value, so notices no longer
    /// in the list drop out of storage.
    /// </summary>
    void SaveNoticeState(long _notice_no, string _state)
    {
        // 상태값을 전역에 물고있는 NoticeInfoList에 갱신 시켜줍니다.
        NoticeInfo target = NoticeInfoList.Find(item => item.notice_no.Equals(_notice_no));
        target.state = _state;

        // 상태값 목록 배열을 저장할 임시 arrayList 생성
        ArrayList ar = new ArrayList();
        foreach (NoticeInfo item in NoticeInfoList)
        {
            Hashtable noticeState = new Hashtable();
            noticeState.Add("notice_no", item.notice_no.ToString());
            noticeState.Add("state", null == item.state ? CommonTools.CheckState.nonread.ToString() : item.state);

            ar.Add(noticeState);
        }

        // 저장 시킬 상태값 배열 해쉬테이블에 담기
        Hashtable noticeStateList = new Hashtable();
        noticeStateList.Add("notice", ar);

        // 저장 할 해쉬테이블 JSON화
        string strJSON = Procurios.Public.JSON.JsonEncode(noticeStateList);

        PlayerPrefs.SetString(CommonTools.GetStringConcatUSN(CommonTools.PrefsKey.CountNoticeStateUSN.ToString()), strJSON);
    }

    /// <summary>
    /// Copies saved states onto the matching notices by notice_no, so it must run after
    /// NoticeInfoList is filled. Saved entries with no match are skipped, and notices with no saved
    /// entry keep a null state.
    /// </summary>
    void LoadNoticeState()
    {
        if (PlayerPrefs.HasKey(CommonTools.GetStringConcatUSN(CommonTools.PrefsKey.CountNoticeStateUSN.ToString())))
        {
            // 저장 되있는 notice의 데이터 정보를 ArrayList를 뽑아오기 위해 Hashtable을 생성
            string strJSON = PlayerPrefs.GetString(CommonTools.GetStringConcatUSN(CommonTools.PrefsKey.CountNoticeStateUSN.ToString()));
            Hashtable noticeStateList = ((Hashtable)Procurios.Public.JSON.JsonDecode(strJSON));

            // ArrayList에 Notice정보를 담아줍니다.
            if (noticeStateList.ContainsKey("notice"))
            {
                ArrayList noticeStateArr = noticeStateList["notice"] as ArrayList;

                for (int i = 0; i < noticeStateArr.Count; i++)
                {
                    Hashtable noticeState = (Hashtable)noticeStateArr[i];
                    // 전역 NoticeInfoList에서 맞는 항목을 찾아 저장된 state 데이터를 담아줍니다.
                    if (null == noticeState) continue;

                    string strNoticeNo = noticeState["notice_no"].ToString();

                    // notice_no was saved as a string and is parsed back to long for the match.
                    long notice_no = Convert.ToInt64(strNoticeNo);

                    NoticeInfo info = NoticeInfoList.Find(item => item.notice_no.Equals(notice_no));
                    if (null != info)
                    {
                        if (noticeState.ContainsKey("state"))
                        {
                          info.state = noticeState["state"].ToString();
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// When the last item goes, the empty-state objects are shown directly, without SetNoNote, so
    /// the button inside is not re-evaluated.
    /// </summary>
    void DeleteItem(long itemKey)
    {
        PopupNoteItemPMCR item = FindItem(itemKey);
        if (null != item) RemoveItem(item);

        if (0 < itemList.Count)
        {
            Reposition();
        }
        else
        {
            noNoteSet.SetActive(true);
            noContentsFrame.SetActive(true);
        }
    }

    void UpdateReadedState(long itemKey)
    {
        PopupNoteItemPMCR item = FindItem(itemKey);
        if (null != item) item.SetConfimedNote();
    }

    /// <summary>
    /// Marks the item read and toggles it, so a second read request on an open item closes it
    /// again.
    /// </summary>
    void OpenContents(long itemKey)
    {
        PopupNoteItemPMCR item = FindItem(itemKey);
        if (null != item)
        {
            item.SetConfimedNote();
            item.SetContentsActivation(!item.IsContentsActivated());   // 열려있으면 닫고, 닫혀있으면 연다.
        }

        if (0 < itemList.Count) Reposition();
    }

    void OnCloseContents(long itemKey)
    {
        PopupNoteItemPMCR item = FindItem(itemKey);
        if (null != item) item.SetContentsActivation(!item.IsContentsActivated());   // 열려있으면 닫고, 닫혀있으면 연다.

        Reposition(); // 쪽지가 열렸다 닫히면 위치가 변경되어야 하므로, 무조건 Reposiotion()을 해준다.
    }

    void OnAssignDisplayNoticeList(Dictionary<string, object> answer)
    {
        this.noticeList = answer;
        answerNoticeList = true;
        if (answerNoteList)
        {
            answerNoticeList = false;
            answerNoteList = false;
            OnAssignDisplayList();
        }
    }

    /// <summary>
    /// SetNoNote(true) comes first, and each item added later switches it off. If both lists are
    /// missing or empty, the method returns before Clear, so the old items stay and the empty state
    /// shows.
    /// </summary>
    void OnAssignDisplayList()
    {
        ShowLoading(false);

        SetNoNote(true);

        List<object> noteInfoList = null;
        List<object> noticeInfoList = null;
        if (null != noteList)
        {
            if (noteList.ContainsKey("msg_info"))
            {
                noteInfoList = noteList["msg_info"] as List<object>;
            }
        }

        if (null != noticeList)
        {
            if (noticeList.ContainsKey("notice_info"))
            {
                noticeInfoList = noticeList["notice_info"] as List<object>;
            }
        }

        int noteInfoListCount = 0;
        int noticeInfoListCount = 0;
        if (null != noteInfoList)
        {
            noteInfoListCount = noteInfoList.Count;
        }

        if (null != noticeInfoList)
        {
            noticeInfoListCount = noticeInfoList.Count;
        }

        if (noteInfoListCount == 0 && noticeInfoListCount == 0)
        {
            return;
        }

        Clear();

        if (null != noticeInfoList)
        {
            NoticeInfoList.Clear();

            for (int i = 0; i < noticeInfoListCount; i++)
            {
                Dictionary<string, object> noticeList = noticeInfoList[i] as Dictionary<string, object>;
                NoticeInfo info = new NoticeInfo();

                // Every field key must be present in each entry, because the dictionary indexer
                // throws on a missing key.
                info.notice_no = System.Convert.ToInt64(noticeList["notice_no"]);
                info.member_type = noticeList["member_type"].ToString();
                info.title = noticeList["title"].ToString();
                info.strapline = noticeList["strapline"].ToString();
                info.content = noticeList["content"].ToString();
                info.img_type = noticeList["img_type"].ToString();
                info.img_url = noticeList["img_url"].ToString();
                info.inner_link_yn = noticeList["inner_link_yn"].ToString();
                info.link = noticeList["link"].ToString();
                info.start_date = noticeList["start_date"].ToString();
                info.end_date = noticeList["end_date"].ToString();
                info.reg_date = noticeList["reg_date"].ToString();
                info.remain_time = System.Convert.ToInt64(noticeList["remain_time"]);

                NoticeInfoList.Add(info);
            }

            LoadNoticeState();

            // 쪽지 리스트를 Linq Query문으로 시간 순으로 정렬 시켜준다
            List<NoticeInfo> sorted = NoticeInfoList.OrderByDescending(present => present.start_date).ToList<NoticeInfo>();

            for (int i = 0, count = sorted.Count; i < count; i++)
            {
                NoticeInfo info = sorted[i];

                // Deleted notices are skipped here but stay in NoticeInfoList, so every later
                // SaveNoticeState writes them again.
                if (info.state != CommonTools.CheckState.delete.ToString())
                {
                    PopupNoteItemPMCR item = this.AddItem();
                    // The name is the index in the sorted list; notes start again from 0, so names
                    // repeat across the two groups.
                    item.name = i.ToString();
                    // The negative key marks a notice: notice 12 becomes key -12, and the read and
                    // delete handlers recognise it by the sign.
                    item.ItemKey = info.notice_no * -1;
                    item.eventReceiver = gameObject;
                    item.SetNoticeItem(info.state, info.title, info.strapline, info.content, info.start_date, info.end_date);

                    SetNoNote(false);
                }
            }
        }

        if (null != noteInfoList)
        {
            List<NoteInfo> ll = new List<NoteInfo>();

            for (int i = 0; i < noteInfoListCount; i++)
            {
                Dictionary<string, object> dicNoteInfo = noteInfoList[i] as Dictionary<string, object>;
                NoteInfo info = new NoteInfo();

                info.pdate = dicNoteInfo["pdate"].ToString();
                info.message_srl = System.Convert.ToInt64(dicNoteInfo["message_srl"]);
                info.title = dicNoteInfo["title"].ToString();
                info.strapline = dicNoteInfo["strapline"].ToString();
                info.contents = dicNoteInfo["content"].ToString();
                info.img_type = System.Convert.ToInt64(dicNoteInfo["img_type"]);
                info.img_url = dicNoteInfo["img_url"].ToString();
                info.inner_link_yn = CommonTools.ConvertAPIBool(dicNoteInfo["inner_link_yn"].ToString());
                info.link = dicNoteInfo["link"].ToString();
                info.read_yn = CommonTools.ConvertAPIBool(dicNoteInfo["read_yn"].ToString());
                info.reg_date = dicNoteInfo["reg_date"].ToString();
                info.expiry_date = dicNoteInfo["expiry_date"].ToString();
                info.remain_time = System.Convert.ToInt64(dicNoteInfo["remain_time"]);

                ll.Add(info);
            }

            // 쪽지 리스트를 Linq Query문으로 시간 순으로 정렬 시켜준다
            List<NoteInfo> sorted = ll.OrderByDescending(present => present.reg_date).ToList<NoteInfo>();
            int count = sorted.Count;

            if (count > 0)
            {
                SetNoNote(false);
            }

            for (int i = 0, length = count; i < length; i++)
            {
                NoteInfo info = sorted[i];

                PopupNoteItemPMCR item = this.AddItem();
                item.name = i.ToString();
                item.ItemKey = info.message_srl;
                item.eventReceiver = gameObject;
                item.SetItem(info.pdate, info.read_yn, info.title, info.strapline, info.contents, info.reg_date, info.expiry_date);
            }
        }

        // UIGrid lays out the fresh items here; later open, close and delete changes use the
        // custom Reposition instead.
        grid.Reposition();
    }
}
