/*
 * Pauses the notification's animation while it is pressed and resumes it on release only if it had
 * been running, and opens the chat UI when clicked.
 */
using UnityEngine;

public class GameChatNotification : MonoBehaviour
{
    [SerializeField]
    private Animation chatAni = null;

    [SerializeField]
    private GameObject chatUI = null;

    private bool isAnimationPlaying = false;

    private void Awake()
    {
        if (chatAni == null)
        {
            chatAni = GetComponentInChildren<Animation>();
        }
    }

	private void OnPress(bool isPressed)
	{
		if (isPressed)
		{
            if (chatAni != null)
            {
                // Remember whether the animation was running before stopping it, so that release
                // only restarts an animation the press interrupted.
                isAnimationPlaying = chatAni.isPlaying;
                chatAni.Stop();
            }
        }
		else if (chatAni != null) 
		{
			if (!chatAni.isPlaying && isAnimationPlaying)
			{
				chatAni.Play();
			}
		}
		
	}

    private void OnClick()
    {
        if (chatUI != null)
        {
            chatUI.SetActive(true);
        }

        GameChat.SetActive(true);
    }
}
