/*
 * Runs a prize wheel on this object's Animator and AudioSource. StartSpinWheel starts a looping
 * spin and schedules SelectRandomPrize after a random delay. That method picks one of eight prizes
 * and passes it to PrizeGiver, which sets the animator's WinNumber and prize text, then starts
 * VisualCoinDelivery. VisualCoinDelivery pays one coin at a time and then schedules
 * ResetSpinWheel. The isWheelSpinning flag is set when a spin starts and cleared only in
 * ResetSpinWheel, so no new spin can begin until the payout and reset delay have finished.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// RequireComponent makes Unity add an Animator and an AudioSource when this script is attached, so
/// the GetComponent calls in Start find them.
/// </summary>
[RequireComponent(typeof(Animator))][RequireComponent(typeof(AudioSource))]
public class SpinWheelWithPSystem : MonoBehaviour
{
    [Header("DralaRel©2017 Spin Wheel Script")]
    [Tooltip("(float value) The minimum time the spin wheel will spin for(must be greater than 0)")]  [SerializeField]
    private float minTimeSpinning;
    [Tooltip("(float value) The maximum time the spin wheel can spin for(must be greater than minimum value)")] [SerializeField]
    private float maxTimeSpinning;
    [Tooltip("set to true if you wish to give player more than 1 spin, important amountOfTries must be set above 0 for this to work")] [SerializeField]
    private bool useTriesOnSpinWheel;
    [Tooltip("(Int value) if using useTriesOnSpinWheel, this value must be greater than 0")] [SerializeField]
    private int amountOfTries;
    [Tooltip("(float value) time til reset spin wheel and deactivate prize spin wheel gameobject (A few seconds is advisable to see all of the payout)")] [SerializeField]
    private float timeBetweenSpins;
    [Tooltip("(float value) depending on value sent to payouts system this value should be set very low (default set to: 0.3)")] [SerializeField]
    private float timeBetweenCoinPay;

    [Tooltip("Must contain 3 audio clips for spin wheel audio to work, else will throw null reference")]
    public AudioClip[] reelAudioClips;

    [Tooltip("The Text object on wheel spin panel used to show text messages to player(ready spin & amount won at end of spin)")]
    public Text prizeTxt;
    [Tooltip("The Text object on wheel spin panel used to show amount of tries player has left, when using bool useTriesOnSpinWheel is true, also shows message when paying out prize(delivering coins)")]
    public Text triesTxt;
    [Tooltip("The Text object on wheel spin panel used to show money text to player(text used to show money increasing as each coin is emitted from particle system")]
    public Text moneyTxt;
    [Tooltip("Coin Particle system gameobject, required else will throw null reference")]
    public ParticleSystem coinParticleSys;

    /// <summary>
    /// Running coin total shown in moneyTxt. Nothing here resets it, so it grows across spins.
    /// </summary>
    private int money;
    /// <summary>
    /// Written by PrizeGiver just before VisualCoinDelivery starts, and read by that coroutine as
    /// its loop count.
    /// </summary>
    private int coinsToPay;

    private Animator spinWheelAnim;

    private AudioSource spinWheelAudioSource;  

    private int audioClipToPlay;

    private int winCallNumber;
    private int triesLeft;

    /// <summary>
    /// Blocks StartSpinWheel from the moment a spin starts until ResetSpinWheel clears it.
    /// </summary>
    private bool isWheelSpinning;

	private void Start ()
    {
        spinWheelAnim = GetComponent<Animator>();

        spinWheelAudioSource = GetComponent<AudioSource>();
        spinWheelAudioSource.playOnAwake = false;

        audioClipToPlay = 0;

        spinWheelAudioSource.clip = reelAudioClips[audioClipToPlay];

        triesTxt.text = "";
        // Sets the same WinNumber value that ResetSpinWheel restores, which lies outside the 0 to
        // 7 range PrizeGiver uses.
        spinWheelAnim.SetInteger("WinNumber", 9);
        prizeTxt.text = "Ready Spin";

        isWheelSpinning = false;

        if(useTriesOnSpinWheel)
        {
            triesLeft = amountOfTries;
            triesTxt.text = "Spins Left \n" + triesLeft.ToString();
        }
    }
    /// <summary>
    /// Button that will start the spin wheel rotating
    /// </summary>
    public void StartSpinWheel()
    {
        if(!isWheelSpinning)
        {
            isWheelSpinning = true;

            spinWheelAnim.SetTrigger("SpinWheel");
            prizeTxt.text = "Good Luck";
            spinWheelAudioSource.loop = true;
            spinWheelAudioSource.Play();

            // Invoke looks the method up by its name string, so renaming SelectRandomPrize breaks
            // this call silently.
            Invoke("SelectRandomPrize", Random.Range(minTimeSpinning, maxTimeSpinning));

            // Spinning does not depend on triesLeft. With amountOfTries at 0, the first spin still
            // runs, nothing is decremented, and ResetSpinWheel then deactivates the wheel.
            if (useTriesOnSpinWheel &&  triesLeft > 0)
            {
                triesLeft--;
                triesTxt.text = "Spins Left \n" + triesLeft.ToString();
            }
        }
    }
    /// <summary>
    /// Raffles off number that will choose prize pressented
    /// </summary>
    private void SelectRandomPrize()
    {
        // The integer Random.Range excludes its upper bound, so the result is 0 to 7 and always
        // matches one of the cases. Cases 3 and 4 both pay 50 coins.
        winCallNumber = Random.Range(0, 8);
        audioClipToPlay = 1;

        spinWheelAudioSource.clip = reelAudioClips[audioClipToPlay];
        // Looping is turned off here, so the stop sound plays once, unlike the spin clip set to
        // loop in StartSpinWheel.
        spinWheelAudioSource.loop = false;
        spinWheelAudioSource.Play();

        PrizeGiver(winCallNumber);
    }
    /// <summary>
    /// This method is called to decode what prize the player is rewarded and start the prize payment
    /// </summary>
    /// <param name="prizeNum"></param>
    private void PrizeGiver(int prizeNum)
    {
        switch (prizeNum)
        {
            case 0:
                spinWheelAnim.SetInteger("WinNumber", 0);
                prizeTxt.text = "Yon Win \n 1 Coin";
                coinsToPay = 1;
                // Stopping by name before starting ensures that at most one name-started payout
                // coroutine is running.
                StopCoroutine("VisualCoinDelivery");
                StartCoroutine("VisualCoinDelivery");
                break;

            case 1:
                spinWheelAnim.SetInteger("WinNumber", 1);
                prizeTxt.text = "Yon Win \n 5 Coins";
                coinsToPay = 5;
                StopCoroutine("VisualCoinDelivery");
                StartCoroutine("VisualCoinDelivery");
                break;

            case 2:
                spinWheelAnim.SetInteger("WinNumber", 2);
                prizeTxt.text = "Yon Win \n 10 Coins";
                coinsToPay = 10;
                StopCoroutine("VisualCoinDelivery");
                StartCoroutine("VisualCoinDelivery");
                break;

            case 3:
                spinWheelAnim.SetInteger("WinNumber", 3);
                prizeTxt.text = "Yon Win \n 50 Coins";
                coinsToPay = 50;
                StopCoroutine("VisualCoinDelivery");
                StartCoroutine("VisualCoinDelivery");
                break;

            case 4:
                spinWheelAnim.SetInteger("WinNumber", 4);
                prizeTxt.text = "Yon Win \n 50 Coins";
                coinsToPay = 50;
                StopCoroutine("VisualCoinDelivery");
                StartCoroutine("VisualCoinDelivery");
                break;

            case 5:
                spinWheelAnim.SetInteger("WinNumber", 5);
                prizeTxt.text = "Yon Win \n 100 Coins";
                coinsToPay = 100;
                StopCoroutine("VisualCoinDelivery");
                StartCoroutine("VisualCoinDelivery");
                break;

            case 6:
                spinWheelAnim.SetInteger("WinNumber", 6);
                prizeTxt.text = "Yon Win \n 250 Coins";
                coinsToPay = 250;
                StopCoroutine("VisualCoinDelivery");
                StartCoroutine("VisualCoinDelivery");
                break;

            case 7:
                spinWheelAnim.SetInteger("WinNumber", 7);
                prizeTxt.text = "Yon Win \n 500 Coins";
                coinsToPay = 500;
                StopCoroutine("VisualCoinDelivery");
                StartCoroutine("VisualCoinDelivery");
                break;

            default:
                break;
        }   
    }
    /// <summary>
    /// Called to reset the zero value on the spin wheel
    /// </summary>
    private void ResetSpinWheel()
    {
        audioClipToPlay = 0;
        spinWheelAudioSource.clip = reelAudioClips[audioClipToPlay];
        // Restores the WinNumber value set in Start before the ResetWheel trigger fires.
        spinWheelAnim.SetInteger("WinNumber", 9);
        spinWheelAnim.SetTrigger("ResetWheel");
        prizeTxt.text = "Ready Spin";

        // After the last try has been used, the wheel shows the end message and its object is
        // deactivated.
        if(useTriesOnSpinWheel && triesLeft <= 0)
        {
            isWheelSpinning = false;
            triesTxt.text = "Load next level";
            prizeTxt.text = "Load next level";
            gameObject.SetActive(false);
        }

        // Without tries, the wheel allows exactly one spin before it deactivates.
        if (!useTriesOnSpinWheel)
        {
            isWheelSpinning = false;
            triesTxt.text = "Load next level";
            prizeTxt.text = "Load next level";
            gameObject.SetActive(false);
        }

        else if (useTriesOnSpinWheel && triesLeft > 0)
        {
            // Tries remain, so the count is shown again and the flag is cleared, which lets
            // StartSpinWheel accept the next spin.
            triesTxt.text = "Spins Left \n" + triesLeft.ToString();
            isWheelSpinning = false;
        }   
    }
    /// <summary>
    /// Visualy delivers each coin over a period of time
    /// </summary>
    private IEnumerator VisualCoinDelivery()
    {
        audioClipToPlay = 2;
        // Only the clip is swapped here. Each loop pass below restarts it once per coin.
        spinWheelAudioSource.clip = reelAudioClips[audioClipToPlay];
        triesTxt.text = "Paying Coins\nPlease wait...";
        for (int i = 0; i < coinsToPay; i++)
        {
            // Emits one particle per coin, so the number of coins shown matches the value added to
            // money.
            coinParticleSys.Emit(1);
            spinWheelAudioSource.Play();
            money++;
            moneyTxt.text = money.ToString() + " Coins";

            // The wait comes after each coin, so a 1-coin prize still waits one interval before
            // the reset is scheduled.
            yield return new WaitForSeconds(timeBetweenCoinPay);
        }
        spinWheelAudioSource.Stop();
        // The reset runs timeBetweenSpins seconds after the last coin, which leaves the final
        // total visible during that delay.
        Invoke("ResetSpinWheel", timeBetweenSpins);
    }
}
