/*
 * Grants Amount gold on a timer. The last claim time is kept in PlayerPrefs as a binary DateTime
 * string. Update compares it with now each frame to either enable the button or show a countdown.
 * The click handler pays out, saves and restarts the timer.
 */
namespace BE
{
    using UnityEngine;
    using UnityEngine.UI;

    public class FreeCoins : MonoBehaviour
    {
        public int Interval;
        public int Amount;
        public Button Button;
        public Text Text;

        void Start()
        {
            // Seeding with the current time on first run makes the first reward wait a full
            // Interval and gives Update a key to parse.
            if (!PlayerPrefs.HasKey("Freecoins"))
            {
                PlayerPrefs.SetString("Freecoins", System.DateTime.Now.ToBinary().ToString());
            }
        }


        public void OnButtonFreeCoin()
        {
            BEAudioManager.SoundPlay(0);
            BESetting.Gold.ChangeDelta(Amount);
            BESetting.Save();
            Button.interactable = false;
            PlayerPrefs.SetString("Freecoins", System.DateTime.Now.ToBinary().ToString());
            UISGMessage.Show("FreeCoins !", Amount + " Coins !", MsgType.Ok, MessageQuitResult);
        }
        void MessageQuitResult(int i)
        {

        }

        void Update()
        {
            long lTime = long.Parse(PlayerPrefs.GetString("Freecoins"));
            System.TimeSpan currentSpan = System.DateTime.Now.Subtract(System.DateTime.FromBinary(lTime));
            int TotalSeconds = (int)currentSpan.TotalSeconds;
            if (TotalSeconds > Interval)
            {
                Text.text = "Get " + Amount + "\n Freespin !";
                Button.interactable = true;
            }
            else
            {
                // Remaining seconds split into hours, minutes and seconds; for example 3725 left
                // gives 1, 2, 5 and shows 01:02:05. The hour part is dropped when zero.
                int nHour = (Interval - TotalSeconds) / 3600;
                int nMinute = ((Interval - TotalSeconds) % 3600) / 60;
                int nSecond = (Interval - TotalSeconds) % 60;
                Text.text = "Freespin\n in " + ((nHour > 0) ? (nHour.ToString("D2") + ":") : "")
                        + nMinute.ToString("D2") + ":" + nSecond.ToString("D2");
                Button.interactable = false;
            }
        }

    }
}
