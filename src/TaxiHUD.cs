/*
 * Plays the HUD's slide animation forward or backward through animator triggers, but only after
 * the tutorial flag is 1.
 */
using UnityEngine;

public class TaxiHUD : MonoBehaviour {

    Animator m_TaxiHUDAnimator;

    private void Start()
    {
        m_TaxiHUDAnimator = GetComponent<Animator>();
    }

    public void PlayAnimation(bool forward)
    {
        if (PlayerPrefs.GetInt("Tutorial") == 1)
        {
            if (forward)
            {
                // Clears any pending backward trigger so it cannot fire right after the forward
                // one.
                m_TaxiHUDAnimator.ResetTrigger("PlayBackward");
                m_TaxiHUDAnimator.SetTrigger("PlayForward");
            }
            else
            {
                m_TaxiHUDAnimator.SetTrigger("PlayBackward");
            }
        }
    }
}
