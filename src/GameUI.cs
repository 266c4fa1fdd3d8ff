/*
 * Keeps the last awakened GameUI in a static slot. UpdateTaxiHUD writes myMoney with two decimals
 * to the money text and puts the saved fuel on the slider.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The taxi HUD's money and fuel.
/// </summary>
public class GameUI : MonoBehaviour {

    public static GameUI manager;
    public float myMoney;
    [SerializeField]
    Text m_MoneyText;
    [SerializeField]
    Slider m_FuelSlider;

    private void Awake()
    {
        manager = this;
    }

    public void UpdateTaxiHUD()
    {
        m_MoneyText.text = "$ " + myMoney.ToString("F2");
        m_FuelSlider.value = PlayerPrefs.GetFloat("Fuel");
    }
}
