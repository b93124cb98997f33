/*
 * Checks the free-coins countdown kept under the "Freecoins" key and the claim that pays 100
 * coins. StoreTime fills that key with a past time as DateTime.ToBinary text. The tests share
 * static PlayerPrefs and BESetting.Gold with each other and with the saved file. For that reason
 * the first test starts from DeleteAll, and the second measures gold against its value before the
 * click.
 */
using System;
using BE;
using UnityEngine;
using Xunit;

public class FreeCoinsTests
{
    static void StoreTime(int secondsAgo)
    {
        PlayerPrefs.SetString("Freecoins", DateTime.Now.AddSeconds(-secondsAgo).ToBinary().ToString());
    }

    [Fact]
    public void CountdownSurvivesRestartThenOpens()
    {
        PlayerPrefs.DeleteAll();
        FreeCoins freeCoins = new Scene(false, 0, 3600).freeCoins;
        Engine.Frame(0.02f);
        Assert.True(PlayerPrefs.HasKey("Freecoins"));
        Assert.Equal("Freespin\n in 01:00:00", freeCoins.Text.text);
        Assert.False(freeCoins.Button.interactable);

        // A restart keeps the stored time; with 3500 s left the hours are left out.
        StoreTime(100);
        freeCoins = new Scene(false, 0, 3600).freeCoins;
        Engine.Frame(0.02f);
        Assert.Equal("Freespin\n in 58:20", freeCoins.Text.text);
        Assert.False(freeCoins.Button.interactable);

        // 3601 s ago is past the 3600 s interval; no new scene is built, so the next frame is
        // expected to read the changed key.
        StoreTime(3601);
        Engine.Frame(0.02f);
        Assert.Equal("Get 100\n Freespin !", freeCoins.Text.text);
        Assert.True(freeCoins.Button.interactable);
    }

    [Fact]
    public void ClaimPaysSavesShowsMessageAndRestartsCountdown()
    {
        StoreTime(10);
        Scene scene = new Scene(false, 0, 5);
        Engine.Frame(0.02f);
        int gold = BESetting.Gold.Value;
        scene.freeCoins.Button.Click();

        AudioSource audio = scene.audioManager.GetComponent<AudioSource>();
        Assert.Same(scene.audioManager.audioClip[0], audio.clip);
        Assert.True(audio.isPlaying);
        Assert.Equal(gold + 100, BESetting.Gold.Value);
        Assert.Equal(gold + 100, PlayerPrefs.GetInt("Gold"));
        Assert.True(scene.message.gameObject.activeSelf);
        Assert.Equal("FreeCoins !", scene.message.textTitle.text);
        Assert.Equal("100 Coins !", scene.message.textMessage.text);

        // Clicked again during the new countdown, the gold must not change.
        scene.freeCoins.Button.Click();
        Assert.Equal(gold + 100, BESetting.Gold.Value);
        Engine.Frame(0.02f);
        // The interval is 5 s, so right after the claim the full 00:05 is expected.
        Assert.Equal("Freespin\n in 00:05", scene.freeCoins.Text.text);

        scene.message.GetComponent<UnityEngine.UI.Button>().Click();
        Assert.False(scene.message.gameObject.activeSelf);
    }
}
