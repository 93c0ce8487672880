/*
 * Sizes an underline object to its label's width at start and shows the underline only while the
 * pointer hovers over the label.
 */
using UnityEngine;

public class LabelUnderline : MonoBehaviour {


	[SerializeField] 
	private GameObject underLine;

	void Start() {
		UILabel label = gameObject.GetComponent<UILabel>();

		float labelWidth = label.relativeSize.x * label.font.size;

		underLine.transform.localScale = new Vector3(labelWidth, underLine.transform.localScale.y, underLine.transform.localScale.z);
	}
	void OnHover (bool isOver) {
		underLine.SetActive(isOver);
	}
}
