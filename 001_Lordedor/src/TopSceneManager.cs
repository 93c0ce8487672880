/*
 * One second after Start and then once a second, counts down from 9 to 0 in countDownText; at 0 it
 * activates webview and cancels the repeating call.
 */
using UnityEngine;
using UnityEngine.UI;

public class TopSceneManager : MonoBehaviour
{
		public GameObject webview;
		public Text countDownText;
		private int countDown = 10;


		void Start ()
		{
				InvokeRepeating ("Show", 1.0f, 1.0f);
		}

		private void Show ()
		{
				countDown--;
				countDownText.text = "Show web view in " + countDown + "s";
				if (countDown == 0) {
						webview.SetActive (true);
						CancelInvoke ();
				}
		}
}
