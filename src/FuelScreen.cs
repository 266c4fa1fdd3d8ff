/*
 * Runs the fuel shop screen. OnEnable reads "Fuel" and "Money" from PlayerPrefs to show the
 * empty-tank warning and the not-enough-money badges, and it swaps the rewarded-video button for
 * the rate-us button when no ad is ready. Each buy handler deducts money, raises the static
 * SetFuel event with a gallon amount, syncs GameUI's cached money and HUD, and opens a success
 * panel whose rays Update spins. This class never writes "Fuel" itself; that is left to SetFuel
 * subscribers. OnDisable restores every toggle that OnEnable may have changed, so each opening
 * starts from the same layout.
 */
using UnityEngine;
using UnityEngine.UI;

public class FuelScreen : MonoBehaviour {

    /// <summary>
    /// Carries the number of gallons to add. If nothing is subscribed, a purchase still takes the
    /// money but adds no fuel.
    /// </summary>
    public static event System.Action<float> SetFuel;
    [SerializeField]
    GameObject m_WarningGameObj;
    /// <summary>
    /// Set only when the screen opens with fuel at or below zero and a warning object is assigned.
    /// OnCloseButton then uses it once to give play back to GameControl.
    /// </summary>
    bool m_IsFuelOver;
    [SerializeField]
    float m_FullTankValue;
    [SerializeField]
    float m_5GallonValue;
    [SerializeField]
    Text m_FullTankValueText;
    [SerializeField]
    Text m_5GallonValueText;
    [SerializeField]
    GameObject m_FullTankNotEnoughMoney;
    [SerializeField]
    GameObject m_FullTankValueBG;
    [SerializeField]
    GameObject m_5GallonNotEnoughMoney;
    [SerializeField]
    GameObject m_5GallonValueBG;
    [SerializeField]
    GameObject m_PurchaseSuccess;
    [SerializeField]
    Text m_PurchaseText;
    [SerializeField]
    Transform m_GodRays;
    [SerializeField]
    float m_GodRaysSpeed;
    [SerializeField]
    GameObject m_1Gallon;
    [SerializeField]
    GameObject m_RateUs;
    [SerializeField]
    GameObject m_FuelPopUp;
    [SerializeField]
    Text m_FuelPopUpMessage;
    [SerializeField]
    AudioSource m_FullFuelAudioSource;
    private bool _giveFuel;

    private void OnEnable()
    {
        if (PlayerPrefs.GetFloat("Fuel") <= 0 && m_WarningGameObj)
        {
            m_WarningGameObj.SetActive(true);
            m_IsFuelOver = true;
        }
        m_FullTankValueText.text = "$ " + m_FullTankValue;
        m_5GallonValueText.text = "$ " + m_5GallonValue;

        // Each badge is judged on its own. For example, with money 12, a full tank at 15 and five
        // gallons at 8, only the full-tank badge swaps to not-enough.
        if (PlayerPrefs.GetFloat("Money") < m_FullTankValue)
        {
            m_FullTankNotEnoughMoney.SetActive(true);
            m_FullTankValueBG.SetActive(false);
        }
        if (PlayerPrefs.GetFloat("Money") < m_5GallonValue)
        {
            m_5GallonNotEnoughMoney.SetActive(true);
            m_5GallonValueBG.SetActive(false);
        }
        // With no rewarded video ready, the 1-gallon ad option is hidden and rate-us is offered in
        // its place.
        if (!IronSource.Agent.isRewardedVideoAvailable())
        {
            m_1Gallon.SetActive(false);
            m_RateUs.SetActive(true);
        }
    }

    /// <summary>
    /// OnEnable only ever turns warnings and badges on, so this puts them back to their defaults
    /// for the next opening.
    /// </summary>
    private void OnDisable()
    {
        if (m_WarningGameObj)
            m_WarningGameObj.SetActive(false);
        m_FullTankNotEnoughMoney.SetActive(false);
        m_FullTankValueBG.SetActive(true);
        m_5GallonNotEnoughMoney.SetActive(false);
        m_5GallonValueBG.SetActive(true);
        m_1Gallon.SetActive(true);
        m_RateUs.SetActive(false);
    }

    public void OnBuyFullTank()
    {
        // Purchase is refused when stored fuel is above 4. At 4.5 the player gets the popup; at
        // exactly 4 the buy goes ahead and still adds a full 5 gallons.
        if(PlayerPrefs.GetFloat("Fuel") > 4)
        {
            ShowFuelPopUp("You have got enough fuel.");
            return;
        }
        // When money is short nothing happens and no message is shown; the badge set in OnEnable
        // is the only hint.
        if (PlayerPrefs.GetFloat("Money") >= m_FullTankValue)
        {
            // Money is taken before the event fires. For example, 20 minus a value of 15 leaves 5.
            PlayerPrefs.SetFloat("Money", PlayerPrefs.GetFloat("Money") - m_FullTankValue);
            float _val = 5f;
            if (SetFuel != null)
            {
                SetFuel(_val);
            }
            if (GameUI.manager)
            {
                // Keeps GameUI's cached money equal to the stored value so the HUD shows the
                // deducted amount.
                GameUI.manager.myMoney = PlayerPrefs.GetFloat("Money");
                GameUI.manager.UpdateTaxiHUD();
            }
            if (m_WarningGameObj)
                m_WarningGameObj.SetActive(false);
            m_PurchaseText.text = "You recieved " + _val + " gallons of fuel";
            m_PurchaseSuccess.SetActive(true);
            // Reports the remaining money, not the amount spent, as the leaderboard score.
            GPGSManager.Instance.AddToLeaderBorad(PlayerPrefs.GetFloat("Money"));
        }
    }
    public void OnBuy5Gallon()
    {
        if (PlayerPrefs.GetFloat("Fuel") > 4)
        {
            ShowFuelPopUp("You have got enough fuel.");
            return;
        }
        if (PlayerPrefs.GetFloat("Money") >= m_5GallonValue)
        {
            PlayerPrefs.SetFloat("Money", PlayerPrefs.GetFloat("Money") - m_5GallonValue);
            // Same flow as OnBuyFullTank but adds 2.5 gallons at the five-gallon price.
            float _val = 2.5f;
            if (SetFuel != null)
            {
                SetFuel(_val);
            }
            if (GameUI.manager)
            {
                GameUI.manager.myMoney = PlayerPrefs.GetFloat("Money");
                GameUI.manager.UpdateTaxiHUD();
            }
            if (m_WarningGameObj)
                m_WarningGameObj.SetActive(false);
            m_PurchaseText.text = "You recieved " + _val + " gallons of fuel";
            m_PurchaseSuccess.SetActive(true);
            GPGSManager.Instance.AddToLeaderBorad(PlayerPrefs.GetFloat("Money"));
        }
    }

    /// <summary>
    /// Reports the score first. Then, if an ad is available, it calls showRewardedVideo and grants
    /// 1 gallon in this same call, with no money deducted.
    /// </summary>
    public void OnBuy1Gallon()
    {
        GPGSManager.Instance.AddToLeaderBorad(PlayerPrefs.GetFloat("Money"));
        // Cleared on every call so that fuel is granted only when the ad branch below ran.
        _giveFuel = false;
        Debug.Log("Ads : " + IronSource.Agent.isRewardedVideoAvailable());
        if (IronSource.Agent.isRewardedVideoAvailable())
        {
            IronSource.Agent.showRewardedVideo();
            _giveFuel = true;
        }

        if(_giveFuel)
        {
            float _val = 1f;
            if (SetFuel != null)
            {
                SetFuel(_val);
            }
            if (GameUI.manager)
            {
                GameUI.manager.myMoney = PlayerPrefs.GetFloat("Money");
                GameUI.manager.UpdateTaxiHUD();
            }
            if (m_WarningGameObj)
                m_WarningGameObj.SetActive(false);
            m_PurchaseText.text = "You recieved " + _val + " gallons of fuel";
            m_PurchaseSuccess.SetActive(true);
        }
    }

    public void OnCloseButton()
    {
        // The screen cannot be closed while fuel is zero or less, so the player stays here until
        // some fuel is added.
        if (PlayerPrefs.GetFloat("Fuel") <= 0)
            return;
        gameObject.SetActive(false);
        // Play is re-enabled only when this opening began with an empty tank.
        if(m_IsFuelOver)
        {
            GameControl.manager.CanPlay = true;
            m_IsFuelOver = false;
        }
    }

    public void OnRateUsClick()
    {
        Application.OpenURL("market://details?id=com.quarivo.realtaxidrivergirl");

        // Rating grants 5 gallons once, and only when something is listening to SetFuel.
        if(SetFuel != null && PlayerPrefs.GetInt("RateUs") == 0)
        {
            // The flag is written before fuel is granted, so later clicks only open the store
            // page.
            PlayerPrefs.SetInt("RateUs", 1);
            SetFuel(5f);
            m_PurchaseText.text = "You recieved " + 5f + " gallons of fuel";
            m_PurchaseSuccess.SetActive(true);
        }
    }

    /// <summary>
    /// Adds 5 gallons through the event without checking or taking money, then shows the full-tank
    /// popup and plays its sound.
    /// </summary>
    public void SetFuelFull()
    {
        if (SetFuel != null)
        {
            SetFuel(5f);
        }
        ShowFuelPopUp("Your fuel tank is full.");
        m_FullFuelAudioSource.Play();
    }

    void ShowFuelPopUp(string message)
    {
        m_FuelPopUpMessage.text = message;
        m_FuelPopUp.SetActive(true);
    }

    /// <summary>
    /// Rotates the rays around Z at m_GodRaysSpeed times 45 degrees per second, and only while the
    /// success panel is shown. For example, a speed of 2 gives 90 degrees per second.
    /// </summary>
    private void Update()
    {
        if(m_PurchaseSuccess.activeSelf)
        {
            m_GodRays.Rotate(Vector3.forward * m_GodRaysSpeed * 45 * Time.deltaTime);
        }
    }
}
