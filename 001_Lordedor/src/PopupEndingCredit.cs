/*
 * Plays the ending-credit music and a looping effect while the popup is enabled, after switching
 * the regular BGM off. The effect stops after 10 seconds. Disabling cancels that timer, restores
 * the casino BGM setting and stops both players.
 */
using UnityEngine;

public class PopupEndingCredit : PopupBase<PopupEndingCredit>
{
    [SerializeField]
    AudioClip bgmSound;
    [SerializeField]
    AudioClip effectSound;

    AudioSource bgmPlayer;
    AudioSource effectPlayer;

    protected override void OnEnable()
    {
        SoundSystem.Instance.UpdateBGM(false);
        
        if(bgmSound != null)
        {
            // The null check stops a second player from starting if OnEnable runs again before the
            // music is stopped.
            if(bgmPlayer == null)
            {
                bgmPlayer = SoundSystem.Instance.PlayBGM(bgmSound, 0f, true, true, 1f);
            }
        }

        if (effectSound != null)
        {
            if (effectPlayer == null)
            {
                effectPlayer = SoundSystem.Instance.PlaySound(effectSound, 0f, true, false, 1f);
            }
        }

        // StopEffectSound checks for null, so it does nothing if OnDisable already stopped the
        // effect.
        Invoke("StopEffectSound", 10);

        base.OnEnable();
    }

    protected void StopBGMSound()
    {
        if (bgmPlayer != null)
        {
            SoundSystem.Instance.StopBGM(bgmPlayer, true);
            bgmPlayer = null;
        }
    }

    protected void StopEffectSound()
    {
        if (effectPlayer != null)
        {
            SoundSystem.Instance.StopSound(effectPlayer, true);
            effectPlayer = null;
        }
    }

    protected override void OnDisable()
    {
        // Cancelling stops a leftover timer from cutting the next showing's effect short.
        CancelInvoke("StopEffectSound");
        SoundSystem.Instance.UpdateBGM(SettingSystem.SettingTypes.CasinoBGM);
        StopBGMSound();
        StopEffectSound();
        base.OnDisable();
    }
}
