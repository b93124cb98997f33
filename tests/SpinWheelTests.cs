/*
 * Drives the wheel through Button clicks and 0.02 s frames, and checks its texts, the Animator's
 * WinNumber, the coins paid and the particles. SpinAndPay checks one spin, and RunUntil waits for
 * the wheel to be ready again or to close. The assembly attribute below turns off parallel tests,
 * since every Scene clears the one static Engine all tests step.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SpinWheelTests
{
    // Coins paid for each WinNumber, as the wheel's prize texts name them.
    static readonly int[] Coins = { 1, 5, 10, 50, 50, 100, 250, 500 };

    // Runs frames of 0.02 s until done, and returns the game time that took.
    public static float RunUntil(Func<bool> done)
    {
        float elapsed = 0;
        while (!done())
        {
            // The limit is 100 s of game time, 5000 frames, so a wheel that never gets there fails
            // instead of hanging.
            Assert.True(elapsed < 100, "timed out");
            Engine.Frame(0.02f);
            elapsed += 0.02f;
        }
        return elapsed;
    }

    // Spins once: checks the spin time, the prize against WinNumber and the coins paid one by one.
    static int SpinAndPay(SpinWheelWithPSystem wheel, int moneyBefore)
    {
        wheel.GetComponent<Button>().Click();
        Assert.Equal("Good Luck", wheel.prizeTxt.text);
        float spin = RunUntil(() => wheel.prizeTxt.text != "Good Luck");
        // Scene sets 2 to 4 s; the 0.1 s slack covers the last 0.02 s frame and float sums of
        // 0.02.
        Assert.InRange(spin, 2f, 4.1f);
        int prize = Coins[wheel.GetComponent<Animator>().GetInteger("WinNumber")];
        Assert.Equal("Yon Win \n " + prize + (prize == 1 ? " Coin" : " Coins"), wheel.prizeTxt.text);
        for (int i = 1; i <= prize; i++)
        {
            // Evaluated left to right, so moneyBefore 50 and i 1 give "51 Coins"; with
            // timeBetweenCoinPay 0.01 s one coin is expected per 0.02 s frame.
            Assert.Equal(moneyBefore + i + " Coins", wheel.moneyTxt.text);
            Engine.Frame(0.02f);
        }
        // particleCount is never reset, so it counts all coins paid on this scene: a 50 then a 10
        // gives 60.
        Assert.Equal(moneyBefore + prize, wheel.coinParticleSys.particleCount);
        return moneyBefore + prize;
    }

    [Fact]
    public void SpinOnceWithoutTries()
    {
        SpinWheelWithPSystem wheel = new Scene(false, 0, 5).wheel;
        Engine.Frame(0.02f);
        Assert.Equal("Ready Spin", wheel.prizeTxt.text);
        SpinAndPay(wheel, 0);
        RunUntil(() => !wheel.gameObject.activeSelf);
        Assert.Equal("Load next level", wheel.prizeTxt.text);
        Assert.Equal("Load next level", wheel.triesTxt.text);
    }

    [Fact]
    public void SpinWithTriesCountsDownAndCloses()
    {
        SpinWheelWithPSystem wheel = new Scene(true, 2, 5).wheel;
        Engine.Frame(0.02f);
        Assert.Equal("Spins Left \n2", wheel.triesTxt.text);
        int money = SpinAndPay(wheel, 0);
        RunUntil(() => wheel.prizeTxt.text == "Ready Spin");
        Assert.Equal("Spins Left \n1", wheel.triesTxt.text);
        Assert.True(wheel.gameObject.activeSelf);
        SpinAndPay(wheel, money);
        RunUntil(() => !wheel.gameObject.activeSelf);
        Assert.Equal("Load next level", wheel.triesTxt.text);
    }

    [Fact]
    public void PressesWhileSpinningOrPayingAreIgnored()
    {
        SpinWheelWithPSystem wheel = new Scene(true, 3, 5).wheel;
        Button button = wheel.GetComponent<Button>();
        Engine.Frame(0.02f);
        button.Click();
        button.Click();
        Assert.Equal("Spins Left \n2", wheel.triesTxt.text);
        RunUntil(() => wheel.prizeTxt.text != "Good Luck");
        string prize = wheel.prizeTxt.text;
        button.Click();
        Assert.Equal(prize, wheel.prizeTxt.text);
        Assert.Equal("Paying Coins\nPlease wait...", wheel.triesTxt.text);
        RunUntil(() => wheel.prizeTxt.text == "Ready Spin");
        Assert.Equal("Spins Left \n2", wheel.triesTxt.text);
    }
}
