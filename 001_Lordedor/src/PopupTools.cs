/*
 * Keeps a registry of on-screen popups and builds the game's individual popup windows on top of
 * it. Popups are kept both in six per-layer lists and in one flattened linked list whose order
 * sets each popup's depth and decides which popup the back button closes. CreatePopup loads and
 * instantiates a prefab, moves it under a shared popup root and registers it through AddPopup. The
 * many Create methods then reuse an existing PopupBase<T> instance, or create one, and configure
 * it. A PopupLayer of Max passed to those methods means "use this popup's default layer" rather
 * than a real layer.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Lordedor.Protocol;
using UnityEngine;
using Lordedor.Protocol.APIParam;
using KLP;
using System.Collections;
using DataPool;
using DrareVo.Common;
using DrareVo.LitJson;
using Opencoding.Forms;
using Lordedor;





/// <summary>
/// UI popup related public tools
/// </summary>
public static partial class PopupTools
{
	#region Private variables

	/// <summary>
	/// One list per layer, indexed by the integer value of PopupLayer. Within a list, popups keep
	/// the order they were added in.
	/// </summary>
	private static List<PopupInfo>[] popupLayerList;
	/// <summary>
	/// Flattened copy of popupLayerList in layer order, then insertion order, so Last is the popup
	/// drawn nearest the camera. It is also the object that AddPopup, FindPopupInfo and RemovePopup
	/// lock on.
	/// </summary>
	private static LinkedList<PopupInfo> popupLinkedList;

	/// <summary>
	/// The popup root object
	/// To distribute popup objects to each layers, this class needed.
	/// </summary>
	private static GameObject popupRoot = null;
	/// <summary>
	/// URL held between OpenEventPopup and its hash reply. OnGetGenHashForEvent reads it and clears
	/// it.
	/// </summary>
	private static string eventUrl = null;



	#endregion
	#region Constructor

	/// <summary>
	/// Creates the six layer lists up front, so AddPopup and RemovePopup can index them without
	/// null checks.
	/// </summary>
	static PopupTools()
	{
		// Six slots, so every PopupLayer value used as an index must convert to 0 through 5.
		popupLayerList = new List<PopupInfo>[6];
		popupLinkedList = new LinkedList<PopupInfo>();

		for (int i = 0; i < 6; i++)
		{
			popupLayerList[i] = new List<PopupInfo>();
		}
	}

	#endregion
	#region Internal purposes

	/// <summary>
	/// Adds the popup.
	/// </summary>
	/// <returns>The popup.</returns>
	/// <param name="gameObject">Game object.</param>
	/// <param name="popupLayer">Popup layer.</param>
	private static PopupInfo AddPopup(GameObject gameObject, PopupLayer popupLayer = PopupLayer.Max)
	{
		// A popup prefab may already carry a PopupInfo with a preset layer. Otherwise one is
		// attached here.
		var popupInfo = gameObject.GetComponent<PopupInfo>();
		if (popupInfo == null)
		{
			// With no PopupInfo and no explicit layer there is no layer to file the object under,
			// so nothing is registered and null is returned.
			if (popupLayer == PopupLayer.Max)
				return null;

			popupInfo = gameObject.AddComponent<PopupInfo>();
			popupInfo.popupObject = gameObject;
		}

		// Max acts as "keep the layer already stored on the PopupInfo". Any other value overwrites
		// the stored layer.
		if (popupLayer != PopupLayer.Max)
		{
			popupInfo.popupLayer = popupLayer;
		}
		else
		{
			popupLayer = popupInfo.popupLayer;
		}

		//정렬
		lock (popupLinkedList)
		{
			// Nothing here prevents adding the same PopupInfo twice. Register guards against that
			// by calling FindPopupInfo first.
			popupLayerList[(int)popupLayer].Add(popupInfo);

			// Rebuilds the whole ordering on every add and restacks each popup 100 units deeper
			// than the one before. For example, with two popups in layer 0 and one in layer 2, the
			// z values are 0, -100 and -200, and the layer-2 popup becomes popupLinkedList.Last.
			float offset = 0f;
			popupLinkedList.Clear();
			foreach (var popupList in popupLayerList)
			{
				foreach (var pi in popupList)
				{
					// Only z is changed, so the x and y set by the prefab or a caller are kept.
					var pos = pi.popupObject.transform.localPosition;
					pos.z = offset;
					pi.popupObject.transform.localPosition = pos;
					offset -= 100f;

					popupLinkedList.AddLast(pi);
				}
			}
		}

		return popupInfo;
	}

	/// <summary>
	/// Finds the popup info by specified GameObject.
	/// </summary>
	/// <returns>The popup info.</returns>
	/// <param name="gameObject">Game object.</param>
	private static PopupInfo FindPopupInfo(GameObject gameObject)
	{
		// Compares against the Unity object the PopupInfo was registered with, so it only finds
		// objects added through AddPopup.
		lock (popupLinkedList)
		{
			foreach (var popup in popupLinkedList)
			{
				if (popup.popupObject == gameObject)
					return popup;
			}
		}

		return null;
	}

	/// <summary>
	/// Removes the popup by specified GameObject.
	/// </summary>
	/// <param name="gameObject">Game object.</param>
	private static void RemovePopup(GameObject gameObject)
	{
		// Objects that were never registered are ignored silently.
		var popupInfo = FindPopupInfo(gameObject);
		if (popupInfo != null)
			RemovePopup(popupInfo);
	}

	/// <summary>
	/// Removes the popup by specified PopupInfo.
	/// </summary>
	/// <param name="popupInfo">Popup info.</param>
	private static void RemovePopup(PopupInfo popupInfo)
	{
		// Removes the entry without restacking, so the remaining popups keep their z values until
		// the next AddPopup recomputes them.
		lock (popupLinkedList)
		{
			// Every layer list is searched, because the caller does not need to know which layer
			// the popup was filed under.
			foreach (var layer in popupLayerList)
			{
				layer.Remove(popupInfo);
			}

			var removed = popupLinkedList.Remove(popupInfo);
		}
	}

	#endregion
	#region Public member methods

	/// <summary>
	/// Creates the popup.
	/// </summary>
	/// <returns>The popup.</returns>
	/// <param name="prefab">Prefab.</param>
	/// <param name="popupLayer">Popup layer.</param>
	public static GameObject CreatePopup(string prefab, PopupLayer popupLayer)
	{
		// Prefab names are relative to Resources/Prefabs/Popup. For example, "PopupConfirm" loads
		// "Prefabs/Popup/PopupConfirm".
		var obj = Resources.Load("Prefabs/Popup/" + prefab);
		if (obj == null)
		{
			return null;
		}

		var gameObject = MonoBehaviour.Instantiate(obj) as GameObject;

		if (gameObject == null)
			return null;

		// The camera is looked up from the prefab's own layer before that layer is replaced by
		// PopupUI below. It is needed only to choose the parent for a root that does not exist
		// yet.
		var gameObjCamera = NGUITools.FindCameraForLayer(gameObject.layer);
		if (gameObjCamera == null)
		{
			// The instance is destroyed so that an unrendered popup does not stay in the scene
			// unregistered.
			MonoBehaviour.Destroy(gameObject);
			return null;
		}

		// The root is created once and shared by every later popup. Because Unity objects compare
		// equal to null after they are destroyed, a destroyed root is rebuilt on the next call.
		if (popupRoot == null)
		{
			popupRoot = Resources.Load("Prefabs/PopupRoot") as GameObject;
			if (popupRoot != null)
			{
				popupRoot = MonoBehaviour.Instantiate(popupRoot) as GameObject;
				// Places the root next to the camera under the same parent, at unit scale, so
				// popups parented to it keep their authored size.
				popupRoot.transform.parent = gameObjCamera.transform.parent;
				popupRoot.transform.localScale = Vector3.one;
			}
		}

		if (popupRoot == null)
		{
			return null;
		}

		// Moves the whole hierarchy onto the PopupUI layer so every child renders with the popup,
		// not just the top object.
		ChangeLayersRecursively(gameObject.transform, LayerMask.NameToLayer("PopupUI"));

		gameObject.transform.parent = popupRoot.transform;
		// Resets scale after reparenting, since setting transform.parent keeps world scale and can
		// leave a non-unit local scale.
		gameObject.transform.localScale = new Vector3(1f, 1f, 1f);

		// Registers the popup, which also sets its z depth. The returned GameObject is what
		// callers get, even though AddPopup could return null.
		AddPopup(gameObject, popupLayer);
		return gameObject;
	}

	/// <summary>
	/// Closes the popup which located at top most layer.
	/// </summary>
	/// <returns><c>true</c>, if popup closed, <c>false</c> otherwise.</returns>
	public static bool OnBackButton()
	{
        // While either of these ClientInfo flags is set, the back button is reported as not
        // handled and no popup is asked to close.
        if(ClientInfo.Instance.receivedPMSInspectionAnnounce)
            return false;

		if(ClientInfo.Instance.hasOccuredDuplicateConnection == true)
			return false;

		// Last is the popup in the highest layer that was added most recently, because AddPopup
		// builds the linked list in that order.
		var last = popupLinkedList.Last;
		if (last == null)
			return false;

		var popupInfo = last.Value;
		if (popupInfo != null)
		{
			// Relies on enum ordering: only layers below Network can be dismissed this way, so
			// Network-layer popups and any layers after it stay open.
			if (popupInfo.popupLayer < PopupLayer.Network)
			{
	    		// Sends OnClose with DontRequireReceiver, so a popup without that handler ignores
	    		// the message but true is still returned. The popup is not taken out of the lists
	    		// here.
	    		popupInfo.popupObject.SendMessage("OnClose", SendMessageOptions.DontRequireReceiver);
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Closes all normal layer popups
	/// </summary>
	public static void CloseAllPopups()
	{
        // The same two ClientInfo flags block closing everything, matching OnBackButton.
        if (ClientInfo.Instance.receivedPMSInspectionAnnounce)
            return;

        if (ClientInfo.Instance.hasOccuredDuplicateConnection == true)
			return;

		// Walks from the top-most popup downward and asks each popup below the Network layer to
		// close. Popups in Network or higher are skipped but the walk continues past them.
		var last = popupLinkedList.Last;
		while (last != null)
		{
			if (last.Value.popupLayer < PopupLayer.Network)
			{
	    		last.Value.popupObject.SendMessage("OnClose", SendMessageOptions.DontRequireReceiver);
			}
			
			last = last.Previous;
		}
	}

	/// <summary>
	/// Register the specified gameObject.
	/// </summary>
	/// <returns><c>true</c>, if register was successful, <c>false</c> otherwise.</returns>
	/// <param name="gameObject">Game object.</param>
	public static bool Register(GameObject gameObject)
	{
		// Refuses a second registration of the same object. A true result only means it was not
		// already tracked, since AddPopup registers nothing when the object has no PopupInfo.
		if (FindPopupInfo(gameObject) != null)
			return false;

		// Max keeps the layer preset on the object's PopupInfo.
		AddPopup(gameObject, PopupLayer.Max);
	    return true;
	}

	/// <summary>
	/// Unregister the specified gameObject.
	/// </summary>
	/// <returns><c>true</c>, if unregister was successful, <c>false</c> otherwise.</returns>
	/// <param name="gameObject">Game object.</param>
	public static bool Unregister(GameObject gameObject)
	{
		// Removes by object lookup through FindPopupInfo, then drops the entry from every layer
		// list and from the linked list.
		RemovePopup(gameObject);
		return false;
	}
	
	/// <summary>
	/// Gets the next layer.
	/// </summary>
	/// <returns>The next layer.</returns>
	/// <param name="position">Position.</param>
	public static Vector3 GetNextLayer(Vector3 position)
	{
		// Returns the position unchanged. Depth is assigned by AddPopup instead.
		return position;
	}
	#endregion
	#region handy extensions

	/// <summary>
	/// Shows the loading.
	/// </summary>
	/// <param name="show">If set to <c>true</c> show.</param>
	/// <param name="timeout">Timeout.</param>
	/// <param name="onTimeout">On timeout.</param>
	public static void ShowLoading(bool show, float timeout = 0f, Action onTimeout = null)
	{
		// While the Sequence intro is running, both showing and hiding the loading popup are
		// ignored.
		if (Sequence.IsActive == true)
		{
			if (Sequence.Instance.RunIntro)
				return;
		}

		if (show)
		{
			// Shown in the Loading layer explicitly, so it sorts the same as CreateLoadingPopup's
			// default.
			CreateLoadingPopup(timeout, onTimeout, PopupLayer.Loading);
		}
		else
		{
			//로딩창을 닫는 경우는 종료에 대한 판단을 한번 더 확인하도록함.
			if (PopupBase<PopupLoading>.IsActive == true)
			{
	    		// Hides only an existing instance that is actually active in the hierarchy. A
	    		// missing or already hidden popup is left alone.
	    		if (PopupBase<PopupLoading>.Instance.gameObject.activeInHierarchy == true)
	    		{
					PopupBase<PopupLoading>.Hide();
	    		}
			}
		}
	}

	/// <summary>
	/// Shows the black.
	/// </summary>
	/// <param name="show">If set to <c>true</c> show.</param>
	/// <param name="timeout">Timeout.</param>
	/// <param name="onTimeout">On timeout.</param>
	public static void ShowBlack(bool show, float timeout = 0f, Action onTimeout = null)
	{
		if (show)
		{
			// No layer is passed, so CreateBlackPopup falls back to the Loading layer.
			CreateBlackPopup(timeout, onTimeout);
		}
		else
		{
			if (PopupBase<PopupBlack>.IsActive)
			{
				// Same guard as ShowLoading: only an existing, active-in-hierarchy black popup is
				// hidden.
				if (PopupBase<PopupBlack>.Instance.gameObject.activeInHierarchy)
				{
					PopupBase<PopupBlack>.Hide();
				}
			}
		}
	}

	/// <summary>
	/// Creates the black popup.
	/// </summary>
	/// <returns>The black popup.</returns>
	/// <param name="timeout">Timeout.</param>
	/// <param name="onTimeout">On timeout.</param>
	public static PopupBlack CreateBlackPopup(float timeout, Action onTimeout, PopupLayer popupLayer = PopupLayer.Max)
	{
		// Reuses the existing black popup when there is one, so repeated calls reset its timeout
		// instead of stacking copies.
		if (!PopupBase<PopupBlack>.IsActive)
		{
			var prefab = "PopupBlack";
			CreatePopup(prefab, ((popupLayer != PopupLayer.Max) ? popupLayer : PopupLayer.Loading));
		}

		// The popup is read from PopupBase<T>.Instance whether it was just created or already
		// existed. The CreatePopup return value is not used.
		var popup = PopupBase<PopupBlack>.Instance;
		popup.Visible(true);
		// Initialize runs after Visible, so each call restarts the timeout on an already visible
		// popup.
		popup.Initialize(timeout, onTimeout);
		return popup;
	}

	/// <summary>
	/// Creates the loading popup.
	/// </summary>
	/// <returns>The loading popup.</returns>
	/// <param name="timeout">Timeout.</param>
	/// <param name="onTimeout">On timeout.</param>
	public static PopupLoading CreateLoadingPopup(float timeout, Action onTimeout, PopupLayer popupLayer = PopupLayer.Max)
	{
		// Same reuse pattern as the black popup; the default layer is also Loading.
		if (!PopupBase<PopupLoading>.IsActive)
		{
			var prefab = "PopupLoading";
			CreatePopup(prefab, ((popupLayer != PopupLayer.Max) ? popupLayer : PopupLayer.Loading));
		}

		var popup = PopupBase<PopupLoading>.Instance;
		popup.Visible(true);
		popup.Initialize(timeout, onTimeout);
		return popup;
	}

	/// <summary>
	/// Creates the message popup.
	/// </summary>
	/// <returns>The message popup.</returns>
	/// <param name="msg">Message.</param>
	/// <param name="timeout">Timeout.</param>
	/// <param name="buttonText">Button text.</param>
	/// <param name="onClose">On close.</param>
	public static PopupMessage CreateMessagePopup(string msg, float timeout, string buttonText, Action onClose, PopupLayer popupLayer = PopupLayer.Max)
	{
		// Builds the popup through the overload below, then replaces the button text.
		var popup = CreateMessagePopup(msg, timeout, onClose, popupLayer);
		popup.SetButtonLabel(buttonText);
		return popup;
	}

	/// <summary>
	/// Creates the message popup.
	/// </summary>
	/// <returns>The message popup.</returns>
	/// <param name="msg">Message.</param>
	/// <param name="timeout">Timeout.</param>
	/// <param name="onClose">On close.</param>
	public static PopupMessage CreateMessagePopup(string msg, float timeout, Action onClose, PopupLayer popupLayer = PopupLayer.Max)
	{
		// A single message popup is reused. A second call replaces the message and close callback
		// of the one already showing.
		if (!PopupBase<PopupMessage>.IsActive)
		{
			var prefab = "PopupMessage";
			// Message popups default to the Top layer.
			CreatePopup(prefab, ((popupLayer != PopupLayer.Max) ? popupLayer : PopupLayer.Top));
		}

		var popup = PopupBase<PopupMessage>.Instance;
		popup.Visible(true);
		popup.SetMessage(msg, timeout, onClose);
		return popup;
	}


    // 서버 오류
    public static void CreateServerErrorPopup(PopupLayer popupLayer = PopupLayer.Max)
    {
        // Shows the localized server error text with a 5 second timeout and no close callback.
        CreateMessagePopup(SettingSystem.Instance.Localize("Popup.ServerError"), 5f, null, popupLayer);
    }


	/// <summary>
	/// Creates the confirm popup.
	/// </summary>
	/// <returns>The confirm popup.</returns>
	/// <param name="msg">Message.</param>
	/// <param name="okText">Ok text.</param>
	/// <param name="closeText">Close text.</param>
	/// <param name="callback">Callback.</param>
	public static PopupConfirm CreateConfirmPopup(string msg, string okText, string closeText, Action<bool> callback, PopupLayer popupLayer = PopupLayer.Max)
	{
		// Creates the popup first, then overrides the default button captions.
		var popup = CreateConfirmPopup(msg, callback, popupLayer);
		popup.SetButtonLabel(okText, closeText);
		return popup;
	}

	/// <summary>
	/// Creates the confirm popup.
	/// </summary>
	/// <returns>The confirm popup.</returns>
	/// <param name="msg">Message.</param>
	/// <param name="callback">Callback.</param>
	public static PopupConfirm CreateConfirmPopup(string msg, Action<bool> callback, PopupLayer popupLayer = PopupLayer.Max)
	{
		// Confirm popups default to TopMost, above Top-layer message popups.
		if (!PopupBase<PopupConfirm>.IsActive)
		{
			var prefab = "PopupConfirm";
			CreatePopup(prefab, ((popupLayer != PopupLayer.Max) ? popupLayer : PopupLayer.TopMost));
		}

		var popup = PopupBase<PopupConfirm>.Instance;
		popup.Visible(true);
		popup.Initialize(msg, callback);
		return popup;
	}

	/// <summary>
	/// Settings popup, Normal layer by default. Initialize runs after the popup is made visible.
	/// </summary>
	public static PopupSettings CreateSettingsPopup(PopupLayer popupLayer = PopupLayer.Max)
	{
		if (!PopupBase<PopupSettings>.IsActive)
		{
			var prefab = "PopupSettings";
			CreatePopup(prefab, ((popupLayer != PopupLayer.Max) ? popupLayer : PopupLayer.Normal));
		}

		var popup = PopupBase<PopupSettings>.Instance;
		popup.Visible(true);
		popup.Initialize();
		return popup;
	}

	/// <summary>
	/// Here Initialize with the user number runs before Visible, the reverse of most methods in
	/// this file.
	/// </summary>
	public static PopupProfilePMCR CreateProfilePopupPMCR(int usn, PopupLayer popupLayer = PopupLayer.Max)
	{
		if (!PopupBase<PopupProfilePMCR>.IsActive)
		{
			var prefab = "PopupProfilePMCR";
			CreatePopup(prefab, ((popupLayer != PopupLayer.Max) ? popupLayer : PopupLayer.Normal));
		}

		var popup = PopupBase<PopupProfilePMCR>.Instance;
		popup.Initialize(usn);
		popup.Visible(true);
		return popup;
	}

	/// <summary>
	/// Only shown, with no initialization call.
	/// </summary>
	public static PopupMessageCenterPMCR CreateMessageCenterPopupPMCR(PopupLayer popupLayer = PopupLayer.Max)
	{
		if (!PopupBase<PopupMessageCenterPMCR>.IsActive)
		{
			var prefab = "PopupMessageCenterPMCR";
			CreatePopup(prefab, ((popupLayer != PopupLayer.Max) ? popupLayer : PopupLayer.Normal));
		}

		var popup = PopupBase<PopupMessageCenterPMCR>.Instance;
		popup.Visible(true);
		return popup;
	}

	/// <summary>
	/// Asks every popup below the Network layer to close first, so the disconnect notice stands
	/// alone.
	/// </summary>
	public static PopupDisconnected CreateDisconnectedPopup(PopupLayer popupLayer = PopupLayer.Max)
	{
		CloseAllPopups();

		if (!PopupBase<PopupDisconnected>.IsActive)
		{
			var prefab = "PopupDisconnected";
			// Defaults to the Network layer, which OnBackButton and CloseAllPopups never close.
			CreatePopup(prefab, ((popupLayer != PopupLayer.Max) ? popupLayer : PopupLayer.Network));
		}

		var popup = PopupBase<PopupDisconnected>.Instance;
		popup.Visible(true);
		// Fixed 10 second value passed to Initialize.
		popup.Initialize(10f);
		return popup;
	}

	/// <summary>
	/// Same as the overload above, then overwrites the title and message labels with the caller's
	/// text.
	/// </summary>
	public static PopupDisconnected CreateDisconnectedPopup(string _title, string _message, PopupLayer popupLayer = PopupLayer.Max)
	{
		CloseAllPopups();

		if (!PopupBase<PopupDisconnected>.IsActive)
		{
			var prefab = "PopupDisconnected";
			CreatePopup(prefab, ((popupLayer != PopupLayer.Max) ? popupLayer : PopupLayer.Network));
		}

		var popup = PopupBase<PopupDisconnected>.Instance;
		popup.Visible(true);
		popup.Initialize(10f);
		popup.titleLabel.text = _title;
		popup.messageLabel.text = _message;
		return popup;
	}

	/// <summary>
	/// Review popup in the Normal layer by default; only made visible.
	/// </summary>
	public static PopupReview CreateReviewPopup(PopupLayer popupLayer = PopupLayer.Max)
	{
		if (!PopupBase<PopupReview>.IsActive)
		{
			var prefab = "PopupReview";
			CreatePopup(prefab, ((popupLayer != PopupLayer.Max) ? popupLayer : PopupLayer.Normal));
		}

		var popup = PopupBase<PopupReview>.Instance;
		popup.Visible(true);
		return popup;
	}

	/// <summary>
	/// Exit-game popup defaults to TopMost and is initialized after being shown.
	/// </summary>
	public static PopupExitGame CreateExitGamePopup(PopupLayer popupLayer = PopupLayer.Max)
	{
		if (!PopupBase<PopupExitGame>.IsActive)
		{
			var prefab = "PopupExitGame";
			CreatePopup(prefab, ((popupLayer != PopupLayer.Max) ? popupLayer : PopupLayer.TopMost));
		}

		var popup = PopupBase<PopupExitGame>.Instance;
		popup.Visible(true);
		popup.Initialize();
		return popup;
	}

	/// <summary>
	/// Ending credit popup, Normal layer by default.
	/// </summary>
	public static PopupEndingCredit CreateEndingCredit(PopupLayer popupLayer = PopupLayer.Max)
	{
		if (!PopupBase<PopupEndingCredit>.IsActive)
		{
			var prefab = "PopupEndingCredit";
			CreatePopup(prefab, ((popupLayer != PopupLayer.Max) ? popupLayer : PopupLayer.Normal));
		}

		var popup = PopupBase<PopupEndingCredit>.Instance;
		popup.Visible(true);
		return popup;
	}

	/// <summary>
	/// Update alert defaults to TopMost.
	/// </summary>
	public static PopupUpdateAlert CreateUpdateAlertPopup(PopupLayer popupLayer = PopupLayer.Max)
	{
		if (!PopupBase<PopupUpdateAlert>.IsActive)
		{
			var prefab = "PopupUpdateAlert";
			CreatePopup(prefab, ((popupLayer != PopupLayer.Max) ? popupLayer : PopupLayer.TopMost));
		}

		var popup = PopupBase<PopupUpdateAlert>.Instance;
		popup.Visible(true);
		return popup;
	}


	/// <summary>
	/// Defaults to TopMost. Download is started on every call, including when the popup was already
	/// open.
	/// </summary>
	public static PopupAssetBundleDownloader CreateAssetBundleDownloaderPopup(string sceneName, int sceneVersion, object data, Action<object> callback, PopupLayer popupLayer = PopupLayer.Max)
	{
		if (!PopupBase<PopupAssetBundleDownloader>.IsActive)
		{
			var prefab = "PopupAssetBundleDownloader";
			CreatePopup(prefab, ((popupLayer != PopupLayer.Max) ? popupLayer : PopupLayer.TopMost));
		}

		var popup = PopupBase<PopupAssetBundleDownloader>.Instance;
		popup.Visible(true);
		popup.Download(sceneName, sceneVersion, data, callback);
		return popup;
	}


	/// <summary>
	/// The flag is set after Visible and is the only configuration done here. Its default value is
	/// true.
	/// </summary>
	public static PopupSafe CreateSafePopup(bool _TisDepositFisWithdraw = true, PopupLayer popupLayer = PopupLayer.Max)
	{
		if (!PopupBase<PopupSafe>.IsActive)
		{
			var prefab = "PopupSafe";
			CreatePopup(prefab, ((popupLayer != PopupLayer.Max) ? popupLayer : PopupLayer.Normal));
		}

		var popup = PopupBase<PopupSafe>.Instance;
		popup.Visible(true);

		popup.tisDepositFisWithdraw = _TisDepositFisWithdraw;
		
		return popup;
	}
	/// <summary>
	/// 해우소 
	/// </summary>
	/// <param name="isClassEnd"></param>
	/// <param name="popupLayer"></param>
	/// <returns></returns>
	public static PopupMessagePokerShop CreateSafeGuidePopup(bool isClassEnd, PopupLayer popupLayer = PopupLayer.Max)
	{
		// Loads the "PopupSafeGuide" prefab but reads the instance back as PopupMessagePokerShop,
		// so that prefab must carry that component.
		if (!PopupBase<PopupMessagePokerShop>.IsActive)
		{
			var prefab = "PopupSafeGuide";
			CreatePopup(prefab, ((popupLayer != PopupLayer.Max) ? popupLayer : PopupLayer.Normal));
		}

		var popup = PopupBase<PopupMessagePokerShop>.Instance;
		popup.Visible(true);
		// SetType receives isClassEnd each time, including on a reused instance.
		popup.SetType(isClassEnd);
		return popup;
	}

	//2017 pms notice popup
	public static PopupPMSNotice CreatePMSNoticePopup(object msg, PopupLayer popupLayer = PopupLayer.Max)
	{
		// Defaults to the Notice layer. SetData receives the message object exactly as given.
		if (!PopupBase<PopupPMSNotice>.IsActive)
		{
			var prefab = "PopupPMSNotice";
			CreatePopup(prefab, ((popupLayer != PopupLayer.Max) ? popupLayer : PopupLayer.Notice));
		}
		
		var popup = PopupBase<PopupPMSNotice>.Instance;
		popup.Visible(true);
		popup.SetData(msg);

		return popup;
	}
 
	/// <summary>
	/// Quest popup. The onClose callback is replaced on every call, and passing null clears any
	/// earlier one.
	/// </summary>
	public static PopupQuestHandler CreateQuestPopup(System.Action onClose = null, PopupLayer popupLayer = PopupLayer.Max)
	{
		if (PopupBase<PopupQuestHandler>.IsActive == false)
		{
			string prefab = "PopupQuest";
			PopupTools.CreatePopup(prefab, ((popupLayer != PopupLayer.Max)?popupLayer : PopupLayer.Normal));
		}

		PopupQuestHandler popup = PopupBase<PopupQuestHandler>.Instance;
		popup.Visible(true);
		popup.onClose = onClose;
		return popup;
	}

	public static PopupPokerchipGuide CreatePokerchipGuidePopup(PopupLayer popupLayer = PopupLayer.Max)
	{
		if (!PopupBase<PopupPokerchipGuide>.IsActive)
		{
			// Chooses between two prefabs depending on ContentsInfo's productEndData, but both are
			// read back as PopupPokerchipGuide. The check only matters when no instance is active.
			if(ContentsInfo.Instance.productEndData.isProductEnd)
			{
				var prefab_free = "PopupPokerchipGuide_free";
				CreatePopup(prefab_free, ((popupLayer != PopupLayer.Max) ? popupLayer : PopupLayer.Normal));
			}
			else
			{
				var prefab = "PopupPokerchipGuide";
				CreatePopup(prefab, ((popupLayer != PopupLayer.Max) ? popupLayer : PopupLayer.Normal));
			}
		}

		var popup = PopupBase<PopupPokerchipGuide>.Instance;
		popup.Visible(true);
		return popup;
	}

	/// <summary>
	/// Shares the PopupEvents instance with CreateMainLobbyBannerEventPopup. This path shows the
	/// top frame and requests banners instead of opening a URL.
	/// </summary>
	public static PopupEvents CreateEventsPopup(PopupLayer popupLayer = PopupLayer.Max)
	{
		if (!PopupBase<PopupEvents>.IsActive)
		{
			var prefab = "PopupEvents";
			CreatePopup(prefab, ((popupLayer != PopupLayer.Max) ? popupLayer : PopupLayer.Normal));
		}

		var popup = PopupBase<PopupEvents>.Instance;
        popup.ShowTopFrame(true);
		popup.Visible(true);
		popup.RequestEventBannr();
		return popup;
	}

	public static PopupSpotlight CreateSpotlightPopup(PopupLayer popupLayer = PopupLayer.Max)
	{
		if (!PopupBase<PopupSpotlight>.IsActive)
		{
			var prefab = "PopupSpotlight";
			CreatePopup(prefab, ((popupLayer != PopupLayer.Max) ? popupLayer : PopupLayer.Top));
		}

		var popup = PopupBase<PopupSpotlight>.Instance;
		popup.Visible(true);
		return popup;
	}

	/// <summary>
	/// First step of a two-step flow: stores the URL, asks the server for a hash, and
	/// OnGetGenHashForEvent finishes by opening the web popup.
	/// </summary>
	public static void OpenEventPopup( string url )
	{
		eventUrl = url;

		// Takes the part after the last '/'. For example, "a/b/spring" gives the code
		// "SK_EVT_spring". A URL ending in '/' gives "SK_EVT_".
		string[] splits = eventUrl.Split(new char[]{'/'});
		string item = "SK_EVT_"+splits[splits.Length-1];	

		Hashtable oParam = new Hashtable();
		oParam.Add("code", item);

		// Sends a JSON object with a single "code" field.
		string content = Procurios.Public.JSON.JsonEncode(oParam);

		// Removing before adding keeps at most one registration of this handler when
		// OpenEventPopup is called repeatedly.
		SequenceContents.Instance.Callback.RemoveCallback("OnGetGenHashForEvent", OnGetGenHashForEvent);
		SequenceContents.Instance.Callback.AddCallback("OnGetGenHashForEvent", OnGetGenHashForEvent);
		SequenceContents.Instance.APICall("/gen_hash", content, SequenceContents.Instance.OnGetGenHashForEvent);
	}

	/// <summary>
	/// Handles the hash reply. It removes itself first, so each request is handled at most once.
	/// </summary>
	private static void OnGetGenHashForEvent( object message )
	{
		SequenceContents.Instance.Callback.RemoveCallback("OnGetGenHashForEvent", OnGetGenHashForEvent);

		// A null reply ends the flow but leaves eventUrl set until the next OpenEventPopup
		// overwrites it.
		if( message == null )
		{
			return;
		}

		string url = eventUrl;
		// Cleared before use, so a later reply without a new OpenEventPopup finds no URL and
		// stops.
		eventUrl = null;
		if(string.IsNullOrEmpty(url) == true )
		{
	        return;
		}


		string usn  = NmSingleton< MyInfo >.Instance.USN.ToString();
		string gsn  = NmSingleton< MyInfo >.Instance.GSN.ToString();

		StringBuilder sb = new StringBuilder(128);
		// Appends user, game and hash parameters. For example, url "x/e", USN 12, GSN 34 and hash
		// "h" give "x/e?usn=12&gsn=34&hash=h". The message must be a string for the cast to
		// succeed.
		sb.Append(url).Append("?").Append("usn=").Append(usn).Append("&gsn=").Append(gsn).Append("&hash=").Append((string)message);

		//container 에서 hash 코드를 긁어와서 직접 URL에 매개변수로 발송을 해주는 로직입니다.
		string newURL = sb.ToString();
		// Max here means the banner popup's default Normal layer.
		CreateMainLobbyBannerEventPopup(newURL, PopupLayer.Max);
	}
	
	/// <summary>
	/// Reuses the PopupEvents instance, hides its top frame and loads the given URL in its web
	/// view.
	/// </summary>
	public static PopupEvents CreateMainLobbyBannerEventPopup(string url, PopupLayer popupLayer = PopupLayer.Max)
	{
		if (!PopupBase<PopupEvents>.IsActive)
		{
			var prefab = "PopupEvents";
			CreatePopup(prefab, ((popupLayer != PopupLayer.Max) ? popupLayer : PopupLayer.Normal));
		}
		
		var popup = PopupBase<PopupEvents>.Instance;
		popup.ShowTopFrame(false);
		popup.Visible(true);
		popup.OpenWebview(url);
		return popup;
	}


    // 결제유도 팝업 [결제 1일 이상 지연]
    // 결제유도 팝업 [결제 3일 이상 지연]
    public static PopupMessagePMCR CreateMessagePopupPMCR(string title, string desc1, string desc2, PopupLayer popupLayer = PopupLayer.Max)
    {
        // Both CreateMessagePopupPMCR overloads return PopupMessagePMCR. The prefab choice (D2
        // here, D1 below) applies only when no instance is active; otherwise the open one is
        // reused and only its fields are set.
        if (!PopupBase<PopupMessagePMCR>.IsActive)
        {
            string prefab = "PopupMessagePMCR_D2";
            CreatePopup(prefab, ((popupLayer != PopupLayer.Max) ? popupLayer : PopupLayer.Top));
        }

        var popup = PopupBase<PopupMessagePMCR>.Instance;
        popup.Visible(true);
        popup.titleText.text = title;
        popup.desc1Text.text = desc1;
        popup.desc2Text.text = desc2;
        return popup;
    }


    // 결제유도 팝업 [결제 일시 중지]
    public static PopupMessagePMCR CreateMessagePopupPMCR(string title, string desc1, System.Action okAction = null, PopupLayer popupLayer = PopupLayer.Max)
    {
        // Sets the title, the first description and the OK action. desc2Text is not touched.
        if (!PopupBase<PopupMessagePMCR>.IsActive)
        {
            string prefab = "PopupMessagePMCR_D1";
            CreatePopup(prefab, ((popupLayer != PopupLayer.Max) ? popupLayer : PopupLayer.Top));
        }

        var popup = PopupBase<PopupMessagePMCR>.Instance;
        popup.Visible(true);
        popup.titleText.text = title;
        popup.desc1Text.text = desc1;
        popup.okAction = okAction;
        return popup;
    }

    /// <summary>
    /// reservedLifeTime is stored on the popup. This method does not start a timer itself.
    /// </summary>
    public static PopupMessagePMCRNoButton CreateMessagePopupNoButton(string title, string description, float lifeTime, PopupLayer popupLayer = PopupLayer.Max)
    {
        if (!PopupBase<PopupMessagePMCRNoButton>.IsActive)
        {
            string prefab = "PopupMessagePMCR_NoButton";
            CreatePopup(prefab, ((popupLayer != PopupLayer.Max) ? popupLayer : PopupLayer.Top));
        }

        var popup = PopupBase<PopupMessagePMCRNoButton>.Instance;
        popup.Visible(true);
        popup.titleText.text = title;
        popup.descriptionText.text = description;
        popup.reservedLifeTime = lifeTime;
        return popup;
    }

    /// <summary>
    /// Same setup as CreateMessagePopupNoButton, plus SetAlphaTween with the same lifeTime value.
    /// </summary>
    public static PopupMessagePMCRNoButton CreateMessagePopupNoButtonWithFadeInOut(string title, string description, float lifeTime, PopupLayer popupLayer = PopupLayer.Max)
    {
        if (!PopupBase<PopupMessagePMCRNoButton>.IsActive)
        {
            string prefab = "PopupMessagePMCR_NoButton";
            CreatePopup(prefab, ((popupLayer != PopupLayer.Max) ? popupLayer : PopupLayer.Top));
        }

        var popup = PopupBase<PopupMessagePMCRNoButton>.Instance;
        popup.Visible(true);
        popup.titleText.text = title;
        popup.descriptionText.text = description;
        popup.reservedLifeTime = lifeTime;
        popup.SetAlphaTween(lifeTime);
        return popup;
    }

	public static PopupMessageLimitMoneyExceeded CreateMessageLimitMoneyExceeded(PopupLayer popupLayer = PopupLayer.Max)
	{
        // Both texts are formatted from MyInfo before the popup is created, so they reflect the
        // values at call time.
        string userMyLimitMoney = string.Format("현재 보유 포커칩 한도 : {0}", CommonTools.MoneyFormatKorean(NmSingleton<MyInfo>.Instance.limitMoney, 0, true));
        string userExceedLimitMoney = string.Format("보유 한도 초과 포커칩 : {0}", CommonTools.MoneyFormatKorean(NmSingleton<MyInfo>.Instance.exceedMoney, 0, true));

        if (!PopupBase<PopupMessageLimitMoneyExceeded>.IsActive)
        {
            string prefab = "PopupMessageLimitMoneyExceeded";
            CreatePopup(prefab, ((popupLayer != PopupLayer.Max) ? popupLayer : PopupLayer.Normal));
        }

        var popup = PopupBase<PopupMessageLimitMoneyExceeded>.Instance;
        popup.Visible(true);
        popup.SetDesc(userMyLimitMoney, userExceedLimitMoney);
        return popup;
    }

    /// <summary>
    /// Yes and no callbacks are assigned directly. Passing null leaves that button with no
    /// callback.
    /// </summary>
    public static PopupMessageYesNo CreateYesNoMessagePopup(string title, string desc, System.Action yesCallback, System.Action noCallback, PopupLayer popupLayer = PopupLayer.Max)
    {
        if (!PopupBase<PopupMessageYesNo>.IsActive)
        {
            string prefab = "PopupMessageYesNo";
            CreatePopup(prefab, ((popupLayer != PopupLayer.Max) ? popupLayer : PopupLayer.Top));
        }

        var popup = PopupBase<PopupMessageYesNo>.Instance;
        popup.Visible(true);
        popup.titleText.text = title;
        popup.descText.text = desc;
        popup.yesCallback   = yesCallback;
        popup.noCallback    = noCallback;
        return popup;
    }

	public static PopupFloatingBanner CreateFloatingBannerPopup( string _upText,
	                                                            string _downText,
	                                                            PopupFloatingBanner.TailFlag _tailValue,
	                                                            Vector3 _position,
	                                                            float _lifeTimeValue = 3.0f, PopupLayer popupLayer = PopupLayer.Max )
	{
		if (!PopupBase<PopupFloatingBanner>.IsActive)
		{
			var prefab = "PopupFloatingBanner";
			CreatePopup(prefab, ((popupLayer != PopupLayer.Max) ? popupLayer : PopupLayer.Top));
		}

		var popup = PopupBase<PopupFloatingBanner>.Instance;
		// Keeps the z depth that AddPopup gave the popup and takes only x and y from the caller,
		// so its stacking is unchanged.
		_position.z = popup.transform.localPosition.z;
		popup.transform.localPosition = _position;
		popup.Visible(true);
		// The lifetime defaults to 3 seconds.
		popup.SetData(_upText, _downText, _tailValue, _lifeTimeValue);
		return popup;
	}

    /// <summary>
    /// Termination popup, TopMost by default. It stores the message and the termination callback.
    /// </summary>
    public static PopupTermination CreateTerminationPopup(string _message, Action _terminationAction, PopupLayer popupLayer = PopupLayer.Max)
	{
		if (!PopupBase<PopupTermination>.IsActive)
		{
			var prefab = "PopupTermination";
			CreatePopup(prefab, ((popupLayer != PopupLayer.Max) ? popupLayer : PopupLayer.TopMost));
		}
		
		var popup = PopupBase<PopupTermination>.Instance;
		popup.Visible(true);
        popup.messageLabel.text = _message;
        popup.terminationCallback = _terminationAction;
		return popup;
	}

	/// <summary>
	/// Placed in the Network layer by default, which keeps it out of reach of OnBackButton and
	/// CloseAllPopups.
	/// </summary>
	public static PopupWaitingForDisconnectOtherApp CreateWaitingForDisconnectOtherApp(PopupLayer popupLayer = PopupLayer.Max)
	{
		if (!PopupBase<PopupWaitingForDisconnectOtherApp>.IsActive)
		{
			var prefab = "PopupWaitingForDisconnectOtherApp";
			CreatePopup(prefab, ((popupLayer != PopupLayer.Max) ? popupLayer : PopupLayer.Network));
		}
		
		var popup = PopupBase<PopupWaitingForDisconnectOtherApp>.Instance;
		popup.Visible(true);
		return popup;
	}


	/// <summary>
	/// Initialize runs before Visible, and the close callback is assigned last.
	/// </summary>
	public static PopupPurchaseComplete CreatePopupPurchaseComplete(string msg, bool retry, Action onCloseCallback, PopupLayer popupLayer = PopupLayer.Max)
	{
		if (!PopupBase<PopupPurchaseComplete>.IsActive)
		{
			var prefab = "PopupPurchaseComplete";
			CreatePopup(prefab, ((popupLayer != PopupLayer.Max) ? popupLayer : PopupLayer.Top));
		}

		var popup = PopupBase<PopupPurchaseComplete>.Instance;
		popup.Initialize(msg, retry);
		popup.Visible(true);
		popup.onCloseCallback = onCloseCallback;
		return popup;
	}

	/// <summary>
	/// Purchase confirmation defaults to the Top layer and is initialized after being shown.
	/// </summary>
	public static PopupPurchaseConfirm CreatePopupPurchaseConfirm(PopupLayer popupLayer = PopupLayer.Max)
	{
		if (!PopupBase<PopupPurchaseConfirm>.IsActive)
		{
			var prefab = "PopupPurchaseConfirm";
			CreatePopup(prefab, ((popupLayer != PopupLayer.Max) ? popupLayer : PopupLayer.Top));
		}

		var popup = PopupBase<PopupPurchaseConfirm>.Instance;
		popup.Visible(true);
		popup.Initialize();
		return popup;
    }

	public static PopupGameGuide CreatePopupGameGuide(GALVELIOGameSSN ssn, Action onCloseCallback, PopupLayer popupLayer = PopupLayer.Max)
	{
		if (!PopupBase<PopupGameGuide>.IsActive)
		{
			// Only the blackjack multi and baccarat values map to a prefab. Any other value gives
			// an empty name, so the load path is just the folder prefix.
			var prefab = ((ssn == GALVELIOGameSSN.NGSSN_BLACKJACK_MULTI) ? ("PopupGameGuide_blackjack") : ((ssn == GALVELIOGameSSN.NGSSN_BACCARAT) ? ("PopupGameGuide_baccarat") : (string.Empty)));
			CreatePopup(prefab, ((popupLayer != PopupLayer.Max) ? popupLayer : PopupLayer.Normal));
		}

		var popup = PopupBase<PopupGameGuide>.Instance;
		// Initialize receives the same ssn used to pick the prefab, along with the close callback.
		popup.Initialize(ssn, onCloseCallback);
		popup.Visible(true);
		return popup;
	}

    /// <summary>
    /// Shared builder for the four public CommonForm methods below. Each one calls this and then
    /// fills in a specific form.
    /// </summary>
    private static PopupCommonForm CreateCommonFormPopup(PopupLayer popupLayer = PopupLayer.Max)
    {
        if (!PopupBase<PopupCommonForm>.IsActive)
        {
            var prefab = "PopupCommonForm";
            CreatePopup(prefab, ((popupLayer != PopupLayer.Max) ? popupLayer : PopupLayer.TopMost));
        }

        var popup = PopupBase<PopupCommonForm>.Instance;
        popup.Visible(true);

        return popup;
    }

    /// <summary>
    /// Single-button form with no timeout by default, and a default button caption.
    /// </summary>
    public static PopupCommonForm CreateCommonConfirmPopup(string _title, string _description, System.Action _confirmAction, string _confirmBtnName = "확인", float _timeOutValue = 0.0f, PopupLayer popupLayer = PopupLayer.Max)
    {
        PopupCommonForm popup = CreateCommonFormPopup(popupLayer);
        popup.SetConfirmForm(_title, _description, _confirmAction, _confirmBtnName, _timeOutValue);
        return popup;
    }

    /// <summary>
    /// Like CreateCommonConfirmPopup, but the description is passed as separate head and tail
    /// parts.
    /// </summary>
    public static PopupCommonForm CreateCommonConfirmTailsOverPopup(string _title, string _descriptionHead, string _descriptionTail, System.Action _confirmAction, string _confirmBtnName = "확인", float _timeOutValue = 0.0f, PopupLayer popupLayer = PopupLayer.Max)
    {
        PopupCommonForm popup = CreateCommonFormPopup(popupLayer);
        popup.SetConfirmTailsOverForm(_title, _descriptionHead, _descriptionTail, _confirmAction, _confirmBtnName, _timeOutValue);
        return popup;
    }

    /// <summary>
    /// Two-button form. Each button has its own action and caption.
    /// </summary>
    public static PopupCommonForm CreateCommonYesNoPopup(string _title, string _description, System.Action _yesAction, System.Action _noAction, string _yesBtnName = "확인", string _noBtnName = "취소", float _timeOutValue = 0.0f, PopupLayer popupLayer = PopupLayer.Max)
    {
        PopupCommonForm popup = CreateCommonFormPopup(popupLayer);
        popup.SetYesNoForm(_title, _description, _yesAction, _noAction, _yesBtnName, _noBtnName, _timeOutValue);
        return popup;
    }

    /// <summary>
    /// Two-button form with the description split into head and tail parts.
    /// </summary>
    public static PopupCommonForm CreateCommonYesNoTailsOverPopup(string _title, string _descriptionHead, string _descriptionTail, System.Action _yesAction, System.Action _noAction, string _yesBtnName = "확인", string _noBtnName = "취소", float _timeOutValue = 0.0f, PopupLayer popupLayer = PopupLayer.Max)
    {
        PopupCommonForm popup = CreateCommonFormPopup(popupLayer);
        popup.SetYesNoTailsOverForm(_title, _descriptionHead, _descriptionTail, _yesAction, _noAction, _yesBtnName, _noBtnName, _timeOutValue);
        return popup;
    }

    /// <summary>
    /// A null info does nothing. Otherwise the AdjustYN case takes priority, and the cheer-up popup
    /// is considered only when AdjustYN is false.
    /// </summary>
    public static void CreateVIPPopup(UserVIPInfo userVIPInfo, bool isDailyBonus = false, Action onClose = null, float timeout = 5f, PopupLayer popupLayer = PopupLayer.Max)
    {
		if (userVIPInfo == null) {
			return;
		}

		if (userVIPInfo.AdjustYN)
		{
			// Only a positive grade shows the upgrade popup. A negative grade shows nothing and
			// does not call onClose.
			if (userVIPInfo.Grade > 0)
			{
				if (!PopupBase<PopupVIPUpgrade>.IsActive)
				{
					var prefab = "PopupVIPUpgrade";
					CreatePopup(prefab, ((popupLayer != PopupLayer.Max) ? popupLayer : PopupLayer.TopMost));
				}
				var popup = PopupBase<PopupVIPUpgrade>.Instance;
				popup.Initialize(userVIPInfo, isDailyBonus, timeout, onClose);
				popup.Visible(true);
			}

			// Runs for every AdjustYN case, shown or not, so the adjustment is handled once and
			// not reported again.
			PopupVIPCheerUp.DeleteCache();
			userVIPInfo.AdjustYN = false;

			// 캐시에 저장해두는 ContentsInfo도 팝업을 보여준 후 adjust_yn 을 N으로 바꾼다.
			// PopupVIPUpgrade에서 이미 json syncronous 에 re-write 한다.
			if (ContentsInfo.Instance.UserVIPInfo != null)
                ContentsInfo.Instance.UserVIPInfo["adjust_yn"] = "N";

			// Stores the adjusted info on MyInfo after AdjustYN has been set to false.
			MyInfo.Instance.UserVIPInfo = userVIPInfo;

			// VIP 등급이 BASIC 인 사람도 보내는 경우가 있다.
			if (userVIPInfo.Grade == 0) {
				// No popup is shown for grade 0, so onClose is called here directly to keep the
				// caller's flow going.
				if (onClose != null) onClose();
			}

		}
		else if(PopupVIPCheerUp.CanShow(userVIPInfo))
		{
			if (!PopupBase<PopupVIPCheerUp>.IsActive)
			{
				var prefab = "PopupVIPCheerUp";
				CreatePopup(prefab, ((popupLayer != PopupLayer.Max) ? popupLayer : PopupLayer.TopMost));
			}

			var popup = PopupBase<PopupVIPCheerUp>.Instance;
			// Initialize reports whether there is something to show. If not, OnClose is called on
			// the popup instead of making it visible.
			if(popup.Initialize(userVIPInfo, timeout))
			{
				popup.Visible(true);
			}
			else
			{
				popup.OnClose();
			}
		}
	}

	/// <summary>
	/// Initialize receives the tab index, and ActivateTab is called again with it after the popup
	/// becomes visible.
	/// </summary>
	public static void CreateVIPInfoPopup(UserVIPInfo userVIPInfo, int activateTab = 0, PopupLayer popupLayer = PopupLayer.Max)
	{
		if (!PopupBase<PopupVIPInfo>.IsActive)
		{
			var prefab = "PopupVIPInfo";
			CreatePopup(prefab, ((popupLayer != PopupLayer.Max) ? popupLayer : PopupLayer.TopMost));
		}
		var popup = PopupBase<PopupVIPInfo>.Instance;
		popup.Initialize(userVIPInfo, activateTab);
		popup.Visible(true);
		popup.ActivateTab(activateTab);
	}


	#endregion
}
