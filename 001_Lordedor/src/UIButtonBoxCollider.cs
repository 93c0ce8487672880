/*
 * Keeps a BoxCollider matched to a button sprite's scale and pivot every frame, in the editor as
 * well. Awake fills in the collider and sprite from the object and its children when they are not
 * assigned; Update then scales the collider by relativeSize and centres it on the sprite's visual
 * middle plus relativeCenter.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("GALVELIO/NGUI Extension/Button Box Collider")]
public class UIButtonBoxCollider : MonoBehaviour {
	
	#region SerializeField
	[SerializeField] private BoxCollider boxCollider;
	[SerializeField] private UISprite buttonImage;
	
	[SerializeField] private Vector2 relativeCenter = Vector2.zero;
	[SerializeField] private Vector2 relativeSize = Vector2.one;
	#endregion SerializeField

	void Awake () {
		if(boxCollider == null)
			boxCollider = (BoxCollider)GetComponent(typeof(BoxCollider));
		
		if(buttonImage == null)
			buttonImage = GetComponentInChildren<UISprite>();
	}
	
	void Update () {
		if(buttonImage == null) return;
		
		if(boxCollider != null) {
			Transform tm = buttonImage.cachedTransform;
			boxCollider.size = new Vector3(tm.localScale.x * relativeSize.x, tm.localScale.y * relativeSize.y, 0.0f);
			
			Vector3 vtCenter = boxCollider.center;
			vtCenter.x = tm.localPosition.x;
			// The sprite's local position is its pivot point, so left pivots shift the centre
			// right by half the width. Pivot Left at x 0 with scale 100 gives centre 50, Right
			// gives −50, and centred pivots stay at 0.
			if(buttonImage.pivot == UIWidget.Pivot.Left ||
				buttonImage.pivot == UIWidget.Pivot.BottomLeft ||
				buttonImage.pivot == UIWidget.Pivot.TopLeft) {
				vtCenter.x += tm.localScale.x / 2.0f;
			}
			else if(buttonImage.pivot == UIWidget.Pivot.Right ||
				buttonImage.pivot == UIWidget.Pivot.TopRight ||
				buttonImage.pivot == UIWidget.Pivot.BottomRight) {
				vtCenter.x -= tm.localScale.x / 2.0f;
			}
			vtCenter.x += relativeCenter.x;
			
			vtCenter.y = tm.localPosition.y;
			// The same half-height shift applies vertically: up for bottom pivots and down for top
			// ones.
			if(buttonImage.pivot == UIWidget.Pivot.Bottom ||
				buttonImage.pivot == UIWidget.Pivot.BottomLeft ||
				buttonImage.pivot == UIWidget.Pivot.BottomRight) {
				vtCenter.y += tm.localScale.y / 2.0f;
			}
			else if(buttonImage.pivot == UIWidget.Pivot.Top ||
				buttonImage.pivot == UIWidget.Pivot.TopLeft ||
				buttonImage.pivot == UIWidget.Pivot.TopRight) {
				vtCenter.y -= tm.localScale.y / 2.0f;
			}
			vtCenter.y += relativeCenter.y;
			
			boxCollider.center = vtCenter;
		}
	}
}
