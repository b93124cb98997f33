// Plays Unity's part: builds the scene, runs about 60 frames a second, prints each Text
// when it changes and clicks the buttons as a player would.
using System;
using System.Collections.Generic;
using System.Threading;
using BE;
using UnityEngine;
using UnityEngine.UI;

// Builds a scene with three tries and free coins every 10 seconds. It then loops until the wheel
// has closed, the coins have been claimed and no message is open. Each pass steps one frame and
// prints the texts that changed. It then answers an open message, spins on Ready Spin and claims
// the free coins once their button is enabled. The final Save writes the PlayerPrefs file so
// stored values last to the next run.
Scene scene = new Scene(true, 3, 10);
Text[] texts = { scene.wheel.prizeTxt, scene.wheel.triesTxt, scene.wheel.moneyTxt, scene.freeCoins.Text, scene.message.textTitle, scene.message.textMessage };
Dictionary<Text, string> shown = new Dictionary<Text, string>();
bool claimed = false;
Console.WriteLine("Gold: " + BESetting.Gold.Value);
while (scene.wheel.gameObject.activeSelf || !claimed || scene.message.gameObject.activeSelf)
{
    // 1000 / 60 is integer division, so each pass sleeps 16 ms while the engine is told about 16.7
    // ms went by.
    Thread.Sleep(1000 / 60);
    Engine.Frame(1 / 60f);
    foreach (Text t in texts)
    {
        if (t.text != null && t.text != shown.GetValueOrDefault(t))
        {
            shown[t] = t.text;
            Console.WriteLine(t.gameObject.name + ": " + t.text.Replace("\n", " "));
        }
    }
    if (scene.message.gameObject.activeSelf)
    {
        Console.WriteLine("> OK");
        scene.message.GetComponent<Button>().Click();
    }
    if (scene.wheel.prizeTxt.text == "Ready Spin")
    {
        Console.WriteLine("> spin");
        scene.wheel.GetComponent<Button>().Click();
    }
    if (scene.freeCoins.Button.interactable)
    {
        Console.WriteLine("> free coins");
        scene.freeCoins.Button.Click();
        claimed = true;
    }
}
Console.WriteLine("Gold: " + BESetting.Gold.Value);
PlayerPrefs.Save();
