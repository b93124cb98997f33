/*
 * Holds the player's gold as a BENumber loaded from the "Gold" key, 0 if absent; ChangeDelta
 * changes memory only, and Save writes the value back and flushes the store.
 */
namespace BE
{
    using UnityEngine;

    public class BESetting
    {
        // Read from PlayerPrefs when first used.
        public static BENumber Gold = new BENumber(PlayerPrefs.GetInt("Gold"));

        public static void Save()
        {
            PlayerPrefs.SetInt("Gold", Gold.Value);
            PlayerPrefs.Save();
        }
    }

    public class BENumber
    {
        public int Value;

        public BENumber(int value)
        {
            Value = value;
        }

        public void ChangeDelta(int delta)
        {
            Value += delta;
        }
    }
}
