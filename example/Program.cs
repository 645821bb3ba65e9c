// WarPlane's start, in the part of Unity's player: the commands are in README.md.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

Scenes.Start();
Show();
// Reads commands until standard input ends; blank lines are skipped.
for (string line; (line = Console.ReadLine()) != null;)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0) continue;
    // A click or wait with the wrong number of words is not an error here: it falls through and is
    // tried as a button name.
    if (words[0] == "click" && words.Length == 3) Scenes.Click(Number(words[1]), Number(words[2]));
    else if (words[0] == "wait" && words.Length == 2) Scenes.Wait(Number(words[1]));
    else if (!Scenes.Press(words[0]))
    {
        // An unknown button skips Show, so the scene is not printed again.
        Console.WriteLine("no button " + words[0] + " in this scene");
        continue;
    }
    Show();
}

// The invariant culture makes "0.5" parse the same in every locale; a word that is not a number
// makes float.Parse throw and ends the loop.
static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

static void Show()
{
    // Only Texts with something to show are listed, each as its object's name and then its text.
    var texts = Object.FindObjectsOfType<Text>().Where(text => text.text != "").Select(text => text.gameObject.name + " " + text.text);
    Console.WriteLine($"scene {Engine.Scene}: " + string.Join(", ", texts));
    // Bodies carrying a GunController are left out; a body with a Plane also shows its health
    // percent to one decimal.
    var bodies = Object.FindObjectsOfType<Rigidbody2D>().Where(body => body.GetComponent<GunController>() == null)
        .Select(body => $"{body.gameObject.name} {body.position}" + (body.GetComponent<Plane>() is Plane plane ? $" hp {plane.GetHealthInPercent():0.0}" : "")).ToList();
    if (bodies.Count > 0) Console.WriteLine("  " + string.Join(", ", bodies));
}
