using UnityEngine;

/// <summary>
/// Whether a trip may be played, and the listener that puts the fuel shop's SetFuel into the saved
/// fuel, never above the 5-gallon tank.
/// </summary>
public class GameControl : MonoBehaviour {

    public static GameControl manager;
    public bool CanPlay;

    private void Awake()
    {
        manager = this;
    }

    private void OnEnable()
    {
        FuelScreen.SetFuel += OnSetFuel;
    }

    private void OnDisable()
    {
        FuelScreen.SetFuel -= OnSetFuel;
    }

    void OnSetFuel(float gallons)
    {
        PlayerPrefs.SetFloat("Fuel", Mathf.Min(PlayerPrefs.GetFloat("Fuel") + gallons, 5f));
    }
}
