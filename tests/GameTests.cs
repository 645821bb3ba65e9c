/*
 * Each test drives the game only through Scenes' presses, clicks and waits, then checks the result
 * through FindObjectsOfType and private fields read by reflection. The constructor sends Console
 * output into a StringWriter, so played sounds ("sound: name") and the scripts' messages can be
 * asserted, and then starts again from the menu. Most tests first press StartGame to reach the
 * game scene, then count planes, bullets, ingredient amounts or shown texts with the helpers at
 * the end.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static UnityEngine.Object;

// One class, so that its tests run one after another: the stand-in's state is static.
public class GameTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each test sees only its own output.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    public GameTests()
    {
        Console.SetOut(output);
        Scenes.Start();
    }

    [Fact]
    public void MenuLoadsEachSceneAndOneAudioManagerStays()
    {
        foreach (var (button, scene) in new[] { ("StartGame", 1), ("LoadEndScreen", 2), ("LoadMainMenu", 0) })
        {
            Scenes.Press(button);
            // The press's frame performs the load; the waited frames let the new scene's
            // behaviours run Awake and Start.
            Scenes.Wait(2 * Scenes.FrameLength);
            Assert.Equal(scene, Engine.Scene);
            // After each load, exactly one AudioManager is expected, including on returning to the
            // menu, whose builder adds another.
            Assert.Single(FindObjectsOfType<AudioManager>());
        }
    }

    [Fact]
    public void ClickFiresABulletTowardTheMouseOncePerCooldown()
    {
        StartGame();
        var upgrades = FindObjectOfType<UpgradeController>();
        // With the camera at (0, 0), this clicks world point (3, 0).
        Scenes.Click(3, 0);
        var bullet = Assert.Single(FindObjectsOfType<Bullet>());
        Assert.Equal(FindObjectOfType<GunController>().gunPos.position, bullet.transform.position);
        Assert.Contains("sound: Shoot", output.ToString());

        Scenes.Click(3, 0);
        Assert.Single(FindObjectsOfType<Bullet>());
        var velocity = bullet.GetComponent<Rigidbody2D>().velocity;
        Assert.Equal(upgrades.bullSpeed, Math.Sqrt(velocity.x * velocity.x + velocity.y * velocity.y), 3);
        // The direction is expected from the gun at (0, -4.5), not its muzzle: (3, 4.5), so x / y
        // = 3 / 4.5 ≈ 0.667.
        Assert.Equal(3 / 4.5f, velocity.x / velocity.y, 3);

        // Scenes sets shotSpeed to 30, so this waits 0.3 s, 15 frames, before a third click is
        // expected to fire again.
        Scenes.Wait(upgrades.shotSpeed / 100);
        Scenes.Click(3, 0);
        Assert.Equal(2, FindObjectsOfType<Bullet>().Length);
    }

    [Fact]
    public void PlanesComeEverySecondFromEitherSideAndLeaveAtTheOther()
    {
        StartGame();
        int frames = 1;
        for (; Planes().Length == 0; frames++) Scenes.Wait(Scenes.FrameLength);
        // frames starts at 1, so it counts the waits plus StartGame's frame; 50 to 52 frames at
        // 0.02 s is about one second.
        Assert.InRange(frames, 50, 52);
        var first = Assert.Single(Planes());
        // ±10 is inside the borders at ±12.
        Assert.Equal(10, Math.Abs(first.transform.position.x));

        Scenes.Wait(Scenes.FrameLength);
        // A negative product means the plane heads toward the other side.
        Assert.True(first.GetComponent<Rigidbody2D>().velocity.x * first.transform.position.x < 0);
        Scenes.Wait(1);
        Assert.Contains(Planes(), plane => plane != first);
        Scenes.Wait(6);
        Assert.DoesNotContain(first, Planes());
    }

    [Fact]
    public void HitsWearAPlaneDownAndItsFallBringsFiveOfItsIngredient()
    {
        StartGame();
        while (Planes().Length == 0) Scenes.Wait(Scenes.FrameLength);
        Scenes.Wait(Scenes.FrameLength);
        // With the spawner gone no other plane comes, and the plane is stopped at (0, 2) so every
        // click at (0, 2) aims straight at it.
        Destroy(FindObjectOfType<PlaneSpawner>().gameObject);
        var plane = Planes()[0];
        plane.GetComponent<Rigidbody2D>().velocity = default;
        plane.transform.position = new Vector2(0, 2);
        var hpBar = Field<Transform>(plane.GetComponentInChildren<HealthBar>(), "hpBar");
        float damage = FindObjectOfType<UpgradeController>().bullDamage;

        for (int hits = 1; hits <= 10; hits++)
        {
            Assert.DoesNotContain("Explode", output.ToString());
            Scenes.Click(0, 2);
            Scenes.Wait(1);
            // After n hits the bar's x scale is expected to be 1 - n × bullDamage / 100.
            Assert.Equal(1 - hits * damage / 100, hpBar.localScale.x, 3);
        }
        Assert.Empty(Planes());
        Assert.Contains("sound: Explode", output.ToString());
        var levelManager = FindObjectOfType<LevelManager>();
        int ingredient = Field<int>(plane, "ingredientIndex");
        // Comparing the tuple checks both that the plane's ingredient reached 5 and that no other
        // ingredient changed.
        Assert.Equal((5, 5), (Amounts()[ingredient], Amounts().Sum()));
        Assert.Equal("5", Field<Text[]>(levelManager, "ingredientTexts")[ingredient].text);
    }

    [Fact]
    public void ShopCanvasesPauseTheGameSwapAndClose()
    {
        StartGame();
        // 1.1 s is just past the first spawn, at about one second.
        Scenes.Wait(1.1f);
        var plane = Planes()[0];
        var levelManager = FindObjectOfType<LevelManager>();
        GameObject sellCanvas = Field<GameObject>(levelManager, "sellCanvas"), upgradeCanvas = Field<GameObject>(levelManager, "upgradeCanvas");

        Scenes.Press("TurnOnSellCanvas");
        var x = plane.transform.position.x;
        Scenes.Click(0, 0);
        Scenes.Wait(1);
        // With the sell canvas open, time is expected to stop: the plane keeps its x and the click
        // fires nothing.
        Assert.Equal(x, plane.transform.position.x);
        Assert.Empty(FindObjectsOfType<Bullet>());
        Assert.True(sellCanvas.activeInHierarchy);

        Scenes.Press("TurnOnUpgradeCanvas");
        Assert.Equal((false, true), (sellCanvas.activeInHierarchy, upgradeCanvas.activeInHierarchy));
        Scenes.Press("TurnOnSellCanvas");
        Assert.Equal((true, false), (sellCanvas.activeInHierarchy, upgradeCanvas.activeInHierarchy));

        Scenes.Press("TurnOffCanvas");
        Scenes.Wait(0.1f);
        Assert.False(sellCanvas.activeInHierarchy);
        Assert.NotEqual(x, plane.transform.position.x);
        Scenes.Press("TurnOnUpgradeCanvas");
        Assert.True(upgradeCanvas.activeInHierarchy);
    }

    [Fact]
    public void DonutsTradeTheirIngredientsForMoney()
    {
        StartGame();
        var levelManager = FindObjectOfType<LevelManager>();
        // Koko (0) and vanila (2) are given 5 each before the donuts are made.
        levelManager.UpdateIngredientText(0, 5);
        levelManager.UpdateIngredientText(2, 5);
        Scenes.Press("CreateKokoDonut");
        Assert.Equal(new[] { 0, 0, 5 }, Amounts());
        Assert.Equal(("0", "20"), (Shown("koko"), Shown("MoneyText")));

        levelManager.UpdateIngredientText(0, 5);
        Scenes.Press("CreateVanilaKokoDonut");
        // The costs set in Scenes, { 3, 2 }, take 3 vanila and 2 koko: koko 5 → 3, vanila 5 → 2,
        // money 20 → 40.
        Assert.Equal(new[] { 3, 0, 2 }, Amounts());
        Assert.Equal(("3", "2", "40"), (Shown("koko"), Shown("vanila"), Shown("MoneyText")));

        Scenes.Press("CreateKokoStrawDonut");
        // Strawberry is 0, so this donut is refused and nothing changes.
        Assert.Equal(new[] { 3, 0, 2 }, Amounts());
        Assert.Equal(40, levelManager.money);
        Assert.Contains("Not enough straw or koko", output.ToString());
    }

    [Fact]
    public void UpgradesSpendMoneyShowTheirBlockAtTheLastAndAllMaxedEndTheGame()
    {
        StartGame();
        var upgrades = FindObjectOfType<UpgradeController>();
        var levelManager = FindObjectOfType<LevelManager>();
        Scenes.Press("TurnOnUpgradeCanvas");
        Scenes.Press("UpgradeBullSpeed");
        // With no money the upgrade is refused: speed stays 10 and the price still reads "X 5".
        Assert.Equal((10f, "X 5"), (upgrades.bullSpeed, Shown("bullSpeedText")));
        Assert.Contains("not enough money", output.ToString());

        levelManager.AddMoney(5);
        Scenes.Press("UpgradeBullSpeed");
        // The 5 added is spent exactly, giving speed 11, money 0, price "X 7" and count 1 of 10.
        Assert.Equal((11f, "0", "X 7", "1/10"), (upgrades.bullSpeed, Shown("MoneyText"), Shown("bullSpeedText"), Shown("bullSpeedUpgradesText")));

        levelManager.AddMoney(100000);
        for (int i = 1; i < 9; i++) Scenes.Press("UpgradeBullSpeed");
        // After 9 upgrades the MAX text is still inactive, so Shown does not find it; the 10th
        // shows it.
        Assert.Null(Shown("bullSpeedBlock"));
        Scenes.Press("UpgradeBullSpeed");
        Assert.Equal("MAX", Shown("bullSpeedBlock"));

        for (int i = 0; i < 10; i++) Scenes.Press("UpgradeBullDamage");
        // 10 damage and 19 shot-speed upgrades keep the game scene; the 20th, with all maxed, is
        // expected to load the end scene (2).
        for (int i = 0; i < 19; i++) Scenes.Press("UpgradeShotSpeed");
        Assert.Equal(1, Engine.Scene);
        Scenes.Press("UpgradeShotSpeed");
        Assert.Equal(2, Engine.Scene);
    }

    [Fact]
    public void PlaySoundPlaysAClipOfThatSoundAndNoOther()
    {
        // This test runs in the menu scene, where the AudioManager is built.
        var sounds = FindObjectOfType<AudioManager>().sounds;
        var others = sounds.Where(sound => sound.name != "Shoot").Select(sound => sound.source.clip).ToList();
        for (int i = 0; i < 20; i++) FindObjectOfType<AudioManager>().PlaySound("Shoot");
        var played = output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries);
        Assert.Equal(20, played.Length);
        // Scenes gives Shoot two clips, Shoot1 and Shoot2; 20 lines means each call printed
        // exactly one.
        Assert.All(played, line => Assert.Matches("^sound: Shoot[12]$", line));
        Assert.Equal(others, sounds.Where(sound => sound.name != "Shoot").Select(sound => sound.source.clip));
    }

    static void StartGame()
    {
        Scenes.Press("StartGame");
        // The press's frame loads the game scene; this frame runs its Awake and Start.
        Scenes.Wait(Scenes.FrameLength);
    }

    static Plane[] Planes() => FindObjectsOfType<Plane>();

    static int[] Amounts() => Enumerable.Range(0, 3).Select(FindObjectOfType<LevelManager>().GetIngredientAmount).ToArray();

    /// <summary>
    /// Null when no active Text has that name.
    /// </summary>
    static string Shown(string name) => FindObjectsOfType<Text>().FirstOrDefault(text => text.gameObject.name == name)?.text;

    /// <summary>
    /// Reads non-public instance fields only; any other name makes GetField return null and the
    /// call throw.
    /// </summary>
    static T Field<T>(object owner, string name) => (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
}
