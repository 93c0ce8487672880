/*
 * Inspector data for one table item: value, price display and sound.
 */
using UnityEngine;

public class BCR_TableStuff : MonoBehaviour {

	public Lordedor.Protocol.Baccarat.BCR_TABLE_STUFF tableStuffValue;
	
	public GameObject priceObject;

	public UILabel priceLabel;

	public AudioClip sound;
}
