/*
 * Fills the end-of-trip summary. SetResult writes fare, distance, penalties, earnings and fuel
 * with two decimals, shows each penalty row only when its value is positive, and lights the first
 * few stars. It then reads money, rating and fuel from PlayerPrefs. OnDisable hides the rows and
 * stars again, so a later result never shows leftovers from an earlier one.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResultScreen : MonoBehaviour {

    [SerializeField]
    Text m_Fare;
    [SerializeField]
    Text m_Miles;
    [SerializeField]
    GameObject m_RashGameObj;
    [SerializeField]
    GameObject m_CasualtyGameObj;
    [SerializeField]
    GameObject m_LateGameObj;
    [SerializeField]
    Text m_RashPenalty;
    [SerializeField]
    Text m_CasualtyPenalty;
    [SerializeField]
    Text m_LatePenalty;
    [SerializeField]
    Text m_FareEarned;
    [SerializeField]
    Text m_FuelUsed;
    [SerializeField]
    GameObject[] m_Stars;
    [SerializeField]
    Text m_TotalMoney;
    [SerializeField]
    Text m_OverAllRating;
    [SerializeField]
    Slider m_FuelSlider;
    

    private void OnEnable()
    {
        // The slider's maximum is fixed at 5, and the Slider clamps any larger fuel value to it.
        m_FuelSlider.maxValue = 5;
    }

    public void SetResult(float currentFare, float distanceTravelled, float rashPenalty, float casualtyPenalty, float latePenalty, float fareEarned, float fuelUsed, int stars)
    {
        m_Fare.text = "$ " + currentFare.ToString("F2");
        m_Miles.text = distanceTravelled.ToString("F2");

        if(rashPenalty > 0)
        {
            m_RashGameObj.SetActive(true);
            m_RashPenalty.text = "-$ " + rashPenalty.ToString("F2");
        }
        if(casualtyPenalty > 0)
        {
            m_CasualtyGameObj.SetActive(true);
            m_CasualtyPenalty.text = "-$ " + casualtyPenalty.ToString("F2");
        }
        if(latePenalty > 0)
        {
            m_LateGameObj.SetActive(true);
            m_LatePenalty.text = "-$ " + latePenalty.ToString("F2");
        }
        // The minus goes before the dollar sign, so -3.5 is shown as "-$ 3.50".
        if (fareEarned < 0)
            m_FareEarned.text = "-$ " + Mathf.Abs(fareEarned).ToString("F2");
        else
            m_FareEarned.text = "$ " + fareEarned.ToString("F2");
        m_FuelUsed.text = fuelUsed.ToString("F2") + " GL";
        // stars must not exceed m_Stars.Length. A value of 3 lights indices 0 to 2, and 0 lights
        // none.
        for (int i = 0; i < stars; i++)
        {
            m_Stars[i].SetActive(true);
        }

        SetTotalMoney = PlayerPrefs.GetFloat("Money");
        m_OverAllRating.text = PlayerPrefs.GetFloat("Rating").ToString("F2");
        SetFuel = PlayerPrefs.GetFloat("Fuel");
    }

    private void OnDisable()
    {
        m_RashGameObj.SetActive(false);
        m_CasualtyGameObj.SetActive(false);
        m_LateGameObj.SetActive(false);
        for (int i = 0; i < m_Stars.Length; i++)
        {
            m_Stars[i].SetActive(false);
        }
    }

    public void OnRateUsClick()
    {
        Application.OpenURL("market://details?id=com.quarivo.realtaxidrivergirl");
    }

    /// <summary>
    /// Write-only, so it is used only to format the total with the same sign rule as fareEarned.
    /// </summary>
    public float SetTotalMoney {
        set
        {
            if (value < 0)
                m_TotalMoney.text = "-$ " + Mathf.Abs(value).ToString("F2");
            else
                m_TotalMoney.text = "$ " + value.ToString("F2");
        }
    }
    public float SetFuel {
        set
        {
            m_FuelSlider.value = value;
        }
    }
}
