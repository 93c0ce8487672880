/*
 * Shows the loading art for the game being loaded: setGame hides all three panels, then shows
 * blackjack for BlackjackMulti, baccarat for Baccarat, and the slot panel for any other name, null
 * included.
 */
using UnityEngine;


using UnityEngine.SceneManagement;
using Lordedor.Protocol;

using UnityEngine.UI;

public class GameLoadingStage : MonoBehaviour
{
	[SerializeField]
	private GameObject blackjack;

	[SerializeField]
	private GameObject bacarat;

    [SerializeField]
    private GameObject slot;

    public void setGame(string sceneName)
	{
		blackjack.SetActive(false);
		bacarat.SetActive(false);
        slot.SetActive(false);

        if (sceneName == "BlackjackMulti") {
			blackjack.SetActive(true);
		}else if (sceneName == "Baccarat") {
			bacarat.SetActive(true);
        }else {
            slot.SetActive(true);
        }
	}
}
