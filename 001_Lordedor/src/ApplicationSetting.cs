/*
 * Applies screen settings once when the component wakes. It keeps the display awake or defers to
 * the system sleep timeout, then sets the orientation, and under auto-rotation only it chooses
 * which of the four orientations the screen may rotate into.
 */
using UnityEngine;

/// <summary>
/// 프로젝트 공통 Application 설정.
/// </summary>
public class ApplicationSetting : MonoBehaviour {

	#region SerializeField
	[SerializeField] private bool neverSleep = true;

	[SerializeField] private ScreenOrientation screenOrientation = ScreenOrientation.AutoRotation; 
	[SerializeField] private bool autorotateToLandscapeLeft = true;
	[SerializeField] private bool autorotateToLandscapeRight = true;
	
	[SerializeField] private bool autorotateToPortrait;
	[SerializeField] private bool autorotateToPortraitUpsideDown;
	#endregion SerializeField
	
	
	#region Unity Events

	void Awake() {
		// Screen Sleep
		if (neverSleep)
			Screen.sleepTimeout = SleepTimeout.NeverSleep;
		else
			Screen.sleepTimeout = SleepTimeout.SystemSetting;

		// Orientation
		Screen.orientation = screenOrientation;

		// The per-orientation flags are written only under AutoRotation; with a fixed orientation
		// they are left as they were.
		if (ScreenOrientation.AutoRotation == screenOrientation) {
			Screen.autorotateToPortrait = autorotateToPortrait;
			Screen.autorotateToPortraitUpsideDown = autorotateToPortraitUpsideDown;

			Screen.autorotateToLandscapeLeft = autorotateToLandscapeLeft;
			Screen.autorotateToLandscapeRight = autorotateToLandscapeRight;
		}
	}
	#endregion Unity Events
}
