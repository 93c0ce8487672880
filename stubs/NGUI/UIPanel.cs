// Stands in for NGUI's UIPanel, UIRoot and UICamera, written from their callers in the game.
// Nothing is drawn: a panel keeps its clipping, alpha and saturation; a root keeps its height in
// virtual pixels and passes broadcasts to everything under it; the UI camera is the scene's camera.

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Groups the widgets under it and clips them to a rectangle.
/// </summary>

public class UIPanel : MonoBehaviour
{
	[HideInInspector][SerializeField] Vector4 mClipRange = Vector4.zero;
	[HideInInspector][SerializeField] Vector2 mClipSoftness = new Vector2(40f, 40f);
	[HideInInspector][SerializeField] float mAlpha = 1f;
	[HideInInspector][SerializeField] float mSaturation = 1f;

	Transform mTrans;

	public Transform cachedTransform
	{
		get { if (mTrans == null) mTrans = transform; return mTrans; }
	}

	/// <summary>
	/// Clipping rectangle in the panel's own space: x, y centre, z width, w height.
	/// </summary>

	public Vector4 clipRange
	{
		get { return mClipRange; }
		set { mClipRange = value; }
	}

	public Vector2 clipSoftness
	{
		get { return mClipSoftness; }
		set { mClipSoftness = value; }
	}

	public float alpha
	{
		get { return mAlpha; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (mAlpha != v)
			{
				mAlpha = v;
				MarkWidgetsChanged();
			}
		}
	}

	/// <summary>
	/// Colour saturation of everything in the panel, 0 (grey) to 1.
	/// </summary>

	public float saturation
	{
		get { return mSaturation; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (mSaturation != v)
			{
				mSaturation = v;
				MarkWidgetsChanged();
			}
		}
	}

	void MarkWidgetsChanged ()
	{
		UIWidget[] widgets = GetComponentsInChildren<UIWidget>(true);
		for (int i = 0; i < widgets.Length; ++i) widgets[i].MarkAsChangedLite();
	}
}

/// <summary>
/// Top of a UI hierarchy: sets the height of the screen in virtual pixels.
/// </summary>

public class UIRoot : MonoBehaviour
{
	static List<UIRoot> mRoots = new List<UIRoot>();

	public int manualHeight = 720;

	public int ManualHeight
	{
		get { return manualHeight; }
		set { manualHeight = value; }
	}

	/// <summary>
	/// Height of the screen in virtual pixels.
	/// </summary>

	public int activeHeight
	{
		get { return (manualHeight > 0) ? manualHeight : Mathf.Max(2, Screen.height); }
	}

	/// <summary>
	/// Virtual pixels per screen pixel.
	/// </summary>

	public float pixelSizeAdjustment
	{
		get
		{
			int height = Screen.height;
			return (height > 0) ? (float)activeHeight / height : 1f;
		}
	}

	static public float GetPixelSizeAdjustment (GameObject go)
	{
		UIRoot root = NGUITools.FindInParents<UIRoot>(go);
		return (root != null) ? root.pixelSizeAdjustment : 1f;
	}

	protected void OnEnable () { if (!mRoots.Contains(this)) mRoots.Add(this); }

	protected void OnDisable () { mRoots.Remove(this); }

	/// <summary>
	/// Sends the message to every active object under every root.
	/// </summary>

	static public void Broadcast (string funcName, object param)
	{
		// A root under another root is reached once.
		List<GameObject> targets = new List<GameObject>();
		HashSet<GameObject> seen = new HashSet<GameObject>();
		UIRoot[] roots = mRoots.ToArray();

		for (int i = 0; i < roots.Length; ++i)
		{
			if (roots[i] == null) continue;

			Transform[] all = roots[i].GetComponentsInChildren<Transform>();
			for (int b = 0; b < all.Length; ++b)
			{
				if (all[b] != null && seen.Add(all[b].gameObject)) targets.Add(all[b].gameObject);
			}
		}

		for (int i = 0; i < targets.Count; ++i)
		{
			if (targets[i] != null) targets[i].SendMessage(funcName, param, SendMessageOptions.DontRequireReceiver);
		}
	}
}

/// <summary>
/// The camera that UI events go through.
/// </summary>

public class UICamera : MonoBehaviour
{
	static Camera mCurrentCamera;

	/// <summary>
	/// The camera of the last UI event: the camera of an enabled UICamera, or else the first
	/// enabled camera of the scene.
	/// </summary>

	static public Camera currentCamera
	{
		get
		{
			if (mCurrentCamera != null && mCurrentCamera.enabled) return mCurrentCamera;
			mCurrentCamera = null;

			UICamera ui = Object.FindObjectOfType(typeof(UICamera)) as UICamera;
			if (ui != null) mCurrentCamera = ui.GetComponent<Camera>();
			if (mCurrentCamera == null) mCurrentCamera = Object.FindObjectOfType(typeof(Camera)) as Camera;
			return mCurrentCamera;
		}
		set
		{
			mCurrentCamera = value;
		}
	}

	protected void OnEnable ()
	{
		Camera cam = GetComponent<Camera>();
		if (cam != null) mCurrentCamera = cam;
	}
}
