using UnityEngine;

/// <summary>
/// Base and singleton of every popup. PopupTools.Create*Popup makes the popup's object with
/// CreatePopup only while IsActive is false, then reads Instance, shows it with Visible(true) and
/// fills it. A shown popup is on PopupTools' layer stack, a hidden one (Hide, Visible(false)) is
/// kept but off the stack, and OnClose destroys it.
/// </summary>
public class PopupBase<T> : MonoBehaviour where T : PopupBase<T>
{
	protected static T instance = null;

	/// <summary>
	/// Set by OnClose. The object lives until the end of the frame, and is not found again
	/// meanwhile.
	/// </summary>
	bool closed = false;

	/// <summary>
	/// Called once, when OnClose closes the popup.
	/// </summary>
	public System.Action onClose;

	/// <summary>
	/// True while the popup exists, shown or hidden. A destroyed popup counts as gone.
	/// </summary>
	public static bool IsActive
	{
		get
		{
			return (instance as Object) != null;
		}
	}

	/// <summary>
	/// The popup. When none is kept, the object PopupTools.CreatePopup has just made is taken
	/// first: it gets T if its prefab did not hold it. Otherwise a T in the scene is used, and
	/// without one a new object carrying T is made.
	/// </summary>
	public static T Instance
	{
		get
		{
			if (!IsActive)
			{
				instance = FindOrCreate();
			}

			return instance;
		}
	}

	static T FindOrCreate()
	{
		GameObject created = PopupInfo.TakeUnclaimed();
		if (created != null)
		{
			T popup = created.GetComponent<T>();
			if (popup == null)
				popup = created.AddComponent<T>();

			return popup;
		}

		T found = FindObjectOfType(typeof(T)) as T;
		if (found != null && !found.closed)
			return found;

		GameObject gameObject = new GameObject(typeof(T).Name);
		return gameObject.AddComponent<T>();
	}

	/// <summary>
	/// Hides the popup without closing it; the next Create*Popup shows it again.
	/// </summary>
	public static void Hide()
	{
		if (IsActive)
			instance.Visible(false);
	}

	protected virtual void Awake()
	{
		instance = this as T;
		PopupInfo.Claim(gameObject);
	}

	protected virtual void Start()
	{
		transform.localPosition = PopupTools.GetNextLayer(transform.localPosition);
	}

	/// <summary>
	/// A popup shown again goes back on the layer stack, on top of its layer.
	/// </summary>
	protected virtual void OnEnable()
	{
		PopupTools.Register(gameObject);
	}

	/// <summary>
	/// A hidden or destroyed popup leaves the layer stack, so the back button passes it by.
	/// </summary>
	protected virtual void OnDisable()
	{
		PopupTools.Unregister(gameObject);
	}

	protected virtual void OnDestroy()
	{
		PopupTools.Unregister(gameObject);

		if (instance == this)
			instance = null;
	}

	public virtual void Visible(bool show)
	{
		gameObject.SetActive(show);
	}

	/// <summary>
	/// Closes the popup: the singleton lets it go at once, so a new one can be made in the same
	/// frame, and the object is destroyed at the end of the frame, leaving PopupTools' stack then.
	/// The stack is not changed here, because PopupTools.CloseAllPopups walks it while it sends
	/// OnClose.
	/// </summary>
	public virtual void OnClose()
	{
		if (closed)
			return;

		closed = true;
		if (onClose != null)
			onClose();

		if (instance == this)
			instance = null;

		Destroy(gameObject);
	}

	protected void ShowLoading(bool show)
	{
		PopupTools.ShowLoading(show);
	}
}
