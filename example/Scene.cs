/*
 * Rebuilds the example scene in code. Load empties the host and creates every object through Make,
 * which leaves each one inactive and records the ones meant to start active. Add then attaches
 * components and writes their fields by name through reflection, so private serialized fields are
 * filled before any script can run. Label and Sound build the Text and AudioSource pieces that
 * those fields point at. Only after all the wiring does the final loop activate the recorded
 * objects in creation order, and that is when each script's Awake and OnEnable run.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;

/// <summary>
/// Builds what the scene file would hold: each object named after its script, its serialized fields
/// set by name as the engine's loader does, then activated. The car stands at the origin with its
/// passenger handle at (1.5, 0, 0); the passenger waits at (0, 0, 6).
/// </summary>
public static class Scene
{
    /// <summary>
    /// Program's wait command divides seconds by this value and rounds, so "wait 1" runs 30 frames
    /// and "wait 0.5" runs 15.
    /// </summary>
    public const float FrameTime = 1f / 30f;
    /// <summary>
    /// Holds, in creation order, the objects Make was told to start active. Load clears it so that
    /// only this run's objects get activated.
    /// </summary>
    static readonly List<GameObject> s_Active = new List<GameObject>();

    public static void Load()
    {
        // Destroys everything from an earlier Load and signs the social user out. PlayerPrefs are
        // not touched, so saved fuel and other values carry over between loads.
        Host.Clear();
        s_Active.Clear();

        Add<GameControl>(Make("GameControl"));

        var gameUI = Make("GameUI");
        var fuelSlider = Make("FuelSlider", gameUI).AddComponent<Slider>();
        // A maxValue of 5 matches the 5-gallon limit that GameControl puts on the saved fuel.
        fuelSlider.maxValue = 5f;
        // Each name must match a field of T exactly. A misspelt name makes GetField return null,
        // and Add then throws before the scene is finished.
        Add<GameUI>(gameUI, ("m_MoneyText", Label("MoneyText", gameUI, "")), ("m_FuelSlider", fuelSlider));

        var taxiHUD = Make("TaxiHUD");
        taxiHUD.AddComponent<Animator>();
        taxiHUD.AddComponent<TaxiHUD>();

        // This pop-up and FuelScreen start inactive and are not in s_Active, so their scripts get
        // no Awake until something activates them.
        var fuelPopUp = Make("FuelPopUp", active: false);
        Add<PopUpBase>(fuelPopUp, ("m_EnableAudioSource", Sound(fuelPopUp, "PopUpShow")), ("m_DisableAudioSource", Sound(fuelPopUp, "PopUpHide")));
        var fuelScreen = Make("FuelScreen", active: false);
        var fullTankBG = Make("FullTankValueBG", fuelScreen);
        var fiveGallonBG = Make("5GallonValueBG", fuelScreen);
        var purchaseSuccess = Make("PurchaseSuccess", fuelScreen, active: false);
        // Some entries are values rather than references: 20, 10 and 1 go in as boxed floats, so
        // SetValue needs the matching fields to be float. The warning and not-enough-money labels
        // start hidden.
        Add<FuelScreen>(fuelScreen,
            ("m_WarningGameObj", Label("FuelWarning", fuelScreen, "Out of fuel!", false).gameObject),
            ("m_FullTankValue", 20f), ("m_5GallonValue", 10f),
            ("m_FullTankValueText", Label("FullTankValue", fullTankBG, "")), ("m_FullTankValueBG", fullTankBG),
            ("m_FullTankNotEnoughMoney", Label("FullTankNotEnoughMoney", fuelScreen, "Not enough money", false).gameObject),
            ("m_5GallonValueText", Label("5GallonValue", fiveGallonBG, "")), ("m_5GallonValueBG", fiveGallonBG),
            ("m_5GallonNotEnoughMoney", Label("5GallonNotEnoughMoney", fuelScreen, "Not enough money", false).gameObject),
            ("m_PurchaseSuccess", purchaseSuccess), ("m_PurchaseText", Label("PurchaseText", purchaseSuccess, "")),
            ("m_GodRays", Make("GodRays", purchaseSuccess).transform), ("m_GodRaysSpeed", 1f),
            ("m_1Gallon", Label("1Gallon", fuelScreen, "1 gallon: watch a video").gameObject),
            ("m_RateUs", Label("RateUs", fuelScreen, "Rate us: 5 gallons", false).gameObject),
            ("m_FuelPopUp", fuelPopUp), ("m_FuelPopUpMessage", Label("FuelPopUpMessage", fuelPopUp, "")),
            ("m_FullFuelAudioSource", Sound(fuelScreen, "FullFuel")));

        var resultScreen = Make("ResultScreen", active: false);
        // The penalty rows start hidden, and each penalty label is a child of its row.
        var rash = Make("RashRow", resultScreen, active: false);
        var casualty = Make("CasualtyRow", resultScreen, active: false);
        var late = Make("LateRow", resultScreen, active: false);
        // m_Stars receives an array of three hidden "*" labels, Star1 to Star3, so it matches a
        // GameObject[] field.
        Add<ResultScreen>(resultScreen,
            ("m_Fare", Label("Fare", resultScreen, "")), ("m_Miles", Label("Miles", resultScreen, "")),
            ("m_RashGameObj", rash), ("m_RashPenalty", Label("RashPenalty", rash, "")),
            ("m_CasualtyGameObj", casualty), ("m_CasualtyPenalty", Label("CasualtyPenalty", casualty, "")),
            ("m_LateGameObj", late), ("m_LatePenalty", Label("LatePenalty", late, "")),
            ("m_FareEarned", Label("FareEarned", resultScreen, "")), ("m_FuelUsed", Label("FuelUsed", resultScreen, "")),
            ("m_Stars", new[] { 1, 2, 3 }.Select(i => Label("Star" + i, resultScreen, "*", false).gameObject).ToArray()),
            ("m_TotalMoney", Label("TotalMoney", resultScreen, "")), ("m_OverAllRating", Label("OverAllRating", resultScreen, "")),
            ("m_FuelSlider", Make("ResultFuelSlider", resultScreen).AddComponent<Slider>()));

        var tutorial = Make("TutorialManager");
        // Only step 1 starts active, because i == 1 is passed as the active flag.
        for (int i = 1; i <= 3; i++)
            Label("TutorialStep" + i, tutorial, "Tutorial step " + i, i == 1);
        Add<TutorialManager>(tutorial, ("m_DisabledObjects", new[] { taxiHUD }));

        Add<GPGSManager>(Make("GPGSManager"));

        var car = Make("Car");
        car.tag = "Vehicle";
        var handle = Make("PassengerHandle", car, new Vector3(1.5f, 0f, 0f));
        handle.tag = "PassengerHandle";
        // This trigger keeps the default radius of 0.5. With the passenger's 0.3 sphere, the two
        // overlap once their centres are within 0.8; for example, a passenger at (1.5, 0, 0.7)
        // gets OnTriggerStay every frame.
        Add<SphereCollider>(handle, ("isTrigger", true));
        Add<CarComponents>(car, ("passengerDoor", Make("Door", car, new Vector3(1f, 0f, 0f)).transform),
            ("passengerHandleTrigger", handle.transform), ("passengerSitPoint", Make("SitPoint", car, new Vector3(0.5f, 0f, 0f)).transform));
        // Add returns the component, so carSounds, a nested object rather than a single field
        // value, is replaced afterwards with the two door sounds.
        Add<VehicleControl>(car).carSounds = new VehicleControl.CarSounds { openDoor = Sound(car, "OpenDoor"), closeDoor = Sound(car, "CloseDoor") };
        car.AddComponent<Rigidbody>();
        // The car's sphere shares its root with the handle, so Host's contact check never pairs
        // these two.
        Add<SphereCollider>(car, ("radius", 1f));

        var passenger = Make("Passenger", position: new Vector3(0f, 0f, 6f));
        var playerRoot = Make("PlayerRoot", passenger, new Vector3(0f, 0f, 6f));
        playerRoot.AddComponent<Rigidbody>();
        // PlayerRoot is a child of Passenger, so its sphere and the passenger's own sphere share a
        // root and never touch each other; only the car's spheres can meet them.
        Add<SphereCollider>(playerRoot, ("radius", 0.3f));
        Add<NavMeshAgent>(passenger, ("stoppingDistance", 0.1f));
        passenger.AddComponent<ThirdPersonCharacter>();
        passenger.AddComponent<Animator>();
        passenger.AddComponent<Rigidbody>();
        Add<SphereCollider>(passenger, ("radius", 0.3f));
        // This AudioSource has no clip, so Play logs the object's name, Passenger, instead.
        Sound(passenger, null);
        Add<Passenger>(passenger, ("playerRoot", playerRoot.transform),
            ("deathSoundClips", new[] { new AudioClip { name = "Death1" }, new AudioClip { name = "Death2" } }));

        Add<Master.BundleConfigurator>(Make("BundleConfigurator"));

        // Activation follows creation order, so GameControl's Awake and OnEnable run first and
        // BundleConfigurator's run last.
        foreach (var gameObject in s_Active)
            gameObject.SetActive(true);
    }

    /// <summary>An object, kept inactive until the scene is built; active ones are then activated in order.</summary>
    static GameObject Make(string name, GameObject parent = null, Vector3 position = default, bool active = true)
    {
        var gameObject = new GameObject(name);
        // The object is deactivated before anything but Transform is added, so AddComponent sends
        // no Awake or OnEnable while fields are still unset.
        gameObject.SetActive(false);
        gameObject.transform.parent = parent?.transform;
        gameObject.transform.position = position;
        if (active)
            s_Active.Add(gameObject);
        return gameObject;
    }

    static T Add<T>(GameObject gameObject, params (string name, object value)[] fields) where T : Component, new()
    {
        var component = gameObject.AddComponent<T>();
        foreach (var (name, value) in fields)
            typeof(T).GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, value);
        return component;
    }

    static Text Label(string name, GameObject parent, string text, bool active = true)
    {
        // Make receives the active flag, so hidden labels stay out of s_Active and remain inactive
        // after Load.
        var label = Make(name, parent, active: active).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static AudioSource Sound(GameObject gameObject, string clip)
    {
        var source = gameObject.AddComponent<AudioSource>();
        // With a null clip the source's clip stays unset.
        if (clip != null)
            source.clip = new AudioClip { name = clip };
        return source;
    }
}
