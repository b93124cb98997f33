/*
 * Recreates the scene for each run or test. Engine.Clear comes first so behaviours of an earlier
 * scene stop getting Start and Update. AddComponent runs Awake at once, before the assignments
 * that follow it, so the values set here are in place only from the first Engine.Frame, when Start
 * runs. The audio manager and message box are built first, so their static instances are set
 * before anything can call SoundPlay or Show.
 */
using System.Reflection;
using BE;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scene as Unity would load it: the GameObjects, their inspector values and the wired buttons
/// </summary>
public class Scene
{
    public BEAudioManager audioManager;
    public UISGMessage message;
    public FreeCoins freeCoins;
    public SpinWheelWithPSystem wheel;

    public Scene(bool useTriesOnSpinWheel, int amountOfTries, int interval)
    {
        Engine.Clear();
        // RequireComponent adds the AudioSource before BEAudioManager's Awake looks it up.
        audioManager = new GameObject("Audio").AddComponent<BEAudioManager>();
        audioManager.audioClip = new AudioClip[] { new AudioClip() };

        message = new GameObject("Message").AddComponent<UISGMessage>();
        message.textTitle = new GameObject("Message title").AddComponent<Text>();
        message.textMessage = new GameObject("Message text").AddComponent<Text>();
        message.gameObject.AddComponent<Button>().onClick.AddListener(message.OnButtonOk);
        // Hidden until UISGMessage.Show, and while inactive its button ignores Click.
        message.gameObject.SetActive(false);

        freeCoins = new GameObject("FreeCoins").AddComponent<FreeCoins>();
        freeCoins.Interval = interval;
        freeCoins.Amount = 100;
        freeCoins.Text = freeCoins.gameObject.AddComponent<Text>();
        freeCoins.Button = freeCoins.gameObject.AddComponent<Button>();
        freeCoins.Button.onClick.AddListener(freeCoins.OnButtonFreeCoin);

        wheel = new GameObject("Wheel").AddComponent<SpinWheelWithPSystem>();
        Set("minTimeSpinning", 2f);
        Set("maxTimeSpinning", 4f);
        Set("useTriesOnSpinWheel", useTriesOnSpinWheel);
        Set("amountOfTries", amountOfTries);
        Set("timeBetweenSpins", 2f);
        Set("timeBetweenCoinPay", 0.01f);
        wheel.reelAudioClips = new AudioClip[] { new AudioClip(), new AudioClip(), new AudioClip() };
        wheel.prizeTxt = new GameObject("Prize").AddComponent<Text>();
        wheel.triesTxt = new GameObject("Tries").AddComponent<Text>();
        wheel.moneyTxt = new GameObject("Money").AddComponent<Text>();
        wheel.coinParticleSys = new GameObject("Coins").AddComponent<ParticleSystem>();
        wheel.gameObject.AddComponent<Button>().onClick.AddListener(wheel.StartSpinWheel);
    }

    // Sets a private [SerializeField] as Unity's serializer does.
    void Set(string field, object value)
    {
        // The value must be of the field's own type (float, int or bool here); a misspelled name
        // makes GetField return null and the call throw.
        typeof(SpinWheelWithPSystem).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(wheel, value);
    }
}
