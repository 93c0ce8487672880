using UnityEngine;
using DrareVo.Common;
using DataPool;
using Lordedor.Protocol;

/// <summary>
/// The lobby panel: the channel list (ChannelUI), the player's chips, the lobby tutorial and the
/// popups the lobby opens by itself, and the lobby's web view. LobbyMain shows it or the daily
/// bonus panel through SetActive; it is the lobby's singleton while the lobby scene is loaded.
/// </summary>
public class LobbyUI : MonoBehaviour
{
	#region SerializeField
	[SerializeField] private ChannelUI channelUI;
	[SerializeField] private LobbyTutorial lobbyTutorial;
	[SerializeField] private UILabel pokerMoneyLabel;
	#endregion

	#region Field
	private static LobbyUI instance = null;

	private UniWebView webView = null;

	/// <summary>
	/// The entry popups (tutorial, then CheckLobbyContinuousPopup) run once per lobby.
	/// </summary>
	private bool entryPopupsStarted = false;

	/// <summary>
	/// CheckLobbyContinuousPopup came while the panel was hidden: it runs at the next showing.
	/// </summary>
	private bool continuousPopupPending = false;
	#endregion

	/// <summary>
	/// The lobby panel of the loaded lobby scene. It is known from the panel's first SetActive or
	/// Awake, whichever comes first, since LobbyMain may hide it before it wakes.
	/// </summary>
	public static LobbyUI Instance
	{
		get
		{
			if (instance == null)
				instance = FindObjectOfType(typeof(LobbyUI)) as LobbyUI;

			return instance;
		}
	}

	/// <summary>
	/// True while a lobby scene holds the panel, shown or hidden.
	/// </summary>
	public static bool IsActive
	{
		get { return instance != null; }
	}

	public ChannelUI ChannelUI
	{
		get { return channelUI; }
	}

	#region Unity
	private void Awake()
	{
		instance = this;
	}

	private void OnEnable()
	{
		MyInfo.Instance.onPokerMoney += OnPokerMoney;
		OnPokerMoney(MyInfo.Instance.PokerMoney);
	}

	private void OnDisable()
	{
		if (MyInfo.IsActive)
			MyInfo.Instance.onPokerMoney -= OnPokerMoney;
	}

	private void OnDestroy()
	{
		if (instance == this)
			instance = null;
	}
	#endregion

	/// <summary>
	/// Shows or hides the panel. The first showing starts the lobby's entry popups; the popups
	/// skipped while it was hidden run at the next.
	/// </summary>
	public void SetActive(bool active)
	{
		instance = this;
		gameObject.SetActive(active);

		if (active && !entryPopupsStarted)
		{
			entryPopupsStarted = true;
			lobbyTutorial.Show(CheckLobbyContinuousPopup);
		}
		else if (active && continuousPopupPending)
		{
			continuousPopupPending = false;
			CheckLobbyContinuousPopup();
		}
	}

	/// <summary>
	/// Asks the server for the lobby (chips, counts, VIP) and the channels again; the answers
	/// refresh the chips here and the channel list.
	/// </summary>
	public void RequestLobbyUpdate()
	{
		SequenceContents.Instance.GetLobbyAndChannelInfo();
	}

	/// <summary>
	/// Back in the lobby that is already loaded: the web view closes and the latest lobby
	/// information is fetched.
	/// </summary>
	public void Reset()
	{
		CloseWebView();
		RequestLobbyUpdate();
	}

	/// <summary>
	/// The popups the lobby opens by itself, after the tutorial and after the update alert: while
	/// an event runs (/lobby event_banner_cnt), the event popup, once per event (config
	/// eventpopup.name).
	/// </summary>
	public void CheckLobbyContinuousPopup()
	{
		if (!gameObject.activeInHierarchy)
		{
			continuousPopupPending = true;
			return;
		}

		if (!ContentsInfo.Instance.EventInProgress || PopupEvents.IsActive)
			return;

		// SetEventPopupShow marks a new event as not shown yet ("false").
		SequenceContents.Instance.SetEventPopupShow();

		string eventPopupKey = CommonTools.GetStringConcatUSN(NmSingleton<GalvelioConfig>.Instance.GetGameConfig("eventpopup.name"));
		if (PlayerPrefs.GetString(eventPopupKey) == "false")
		{
			PlayerPrefs.SetString(eventPopupKey, "true");
			PopupTools.CreateEventsPopup();
		}
	}

	/// <summary>
	/// The guide of the lobby's game, Baccarat.
	/// </summary>
	public void OnClickGameGuide()
	{
		PopupTools.CreatePopupGameGuide(GALVELIOGameSSN.NGSSN_BACCARAT, null);
	}

	public void ShowLimitMoneyExceededPopup()
	{
		PopupTools.CreateMessageLimitMoneyExceeded();
	}

	/// <summary>
	/// The lobby's menu buttons (shop, safe, vip, mission, message, settings, profile): each opens
	/// its popup as the internal link of the same name does.
	/// </summary>
	void OnClickMenu(string menu)
	{
		CommonTools.HandleInternalLink("internal://" + menu);
	}

	#region WebView
	/// <summary>
	/// Opens the page over the lobby, replacing a page already open.
	/// </summary>
	public void OpenWebView(string url)
	{
		CloseWebView();

		webView = gameObject.AddComponent<UniWebView>();
		webView.url = url;
		webView.toolBarShow = true;
		webView.Load();
		webView.Show();
	}

	/// <summary>
	/// Closes the lobby's page, if one is open, so the game's screen is in front again.
	/// </summary>
	public void CloseWebView()
	{
		if (webView != null)
		{
			Destroy(webView);
			webView = null;
		}
	}
	#endregion

	/// <summary>
	/// The player's chips, as the lobby answer, a refill or a gift changes them.
	/// </summary>
	private void OnPokerMoney(long pokerMoney)
	{
		pokerMoneyLabel.text = CommonTools.MoneyFormatPMCR(pokerMoney) + " 칩";
	}
}
