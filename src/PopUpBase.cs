/*
 * Plays an optional sound when the pop-up is shown and another when it is hidden; either one may
 * be left unassigned.
 */
using UnityEngine;

public class PopUpBase : MonoBehaviour {

    [SerializeField]
    AudioSource m_EnableAudioSource;
    [SerializeField]
    AudioSource m_DisableAudioSource;

	void OnEnable () {
        if (m_EnableAudioSource)
            m_EnableAudioSource.Play();
    }

    private void OnDisable()
    {
        if (m_DisableAudioSource)
            m_DisableAudioSource.Play();
    }
}
