using UnityEngine;

/// <summary>
/// PopupTools 의 레이어 도구.
/// </summary>
public static partial class PopupTools
{
	/// <summary>
	/// root 와 그 아래 모든 자식 오브젝트의 레이어를 layer 로 바꾼다(팝업을 PopupUI 카메라에 그리려고).
	/// </summary>
	public static void ChangeLayersRecursively(Transform root, int layer)
	{
		if (root == null)
			return;

		root.gameObject.layer = layer;
		for (int i = 0; i < root.childCount; i++)
		{
			ChangeLayersRecursively(root.GetChild(i), layer);
		}
	}
}
