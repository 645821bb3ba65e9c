// The build's three scenes, built in code as Unity's scene files would hold them, and the player's
// handles on them: clicks, button presses and frames. The example and the tests both play through here.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Scenes
{
    /// <summary>
    /// Fifty frames per second.
    /// </summary>
    public const float FrameLength = 0.02f;
    static readonly string[] ingredients = { "koko", "strawberry", "vanila" };

    public static void Start()
    {
        Engine.Scenes = new Action[] { Menu, Game, End };
        SceneManager.LoadScene(0);
        // LoadScene only queues the load. The first frame builds the menu at its end, and the
        // second wakes its behaviours.
        Wait(2 * FrameLength);
    }

    public static void Wait(float seconds)
    {
        // Rounds to whole frames: Wait(1) runs 50, and anything under half a frame runs none.
        for (int i = 0; i < Math.Round(seconds / FrameLength); i++) Engine.Frame(FrameLength);
    }

    // The camera stands at (0, 0), so the screen point is the world point.
    public static void Click(float x, float y)
    {
        Engine.Click(new Vector2(x, y));
        // The click holds only for this frame; Engine clears it when the frame ends.
        Engine.Frame(FrameLength);
    }

    // A UI button: the public method of that name on each behaviour in the scene that has it, then one frame.
    public static bool Press(string button)
    {
        // Inherited members and methods with parameters are never buttons. Every behaviour
        // declaring the method is called, and no frame passes if none does.
        var methods = Object.FindObjectsOfType<MonoBehaviour>()
            .Select(behaviour => (behaviour, method: behaviour.GetType().GetMethod(button, BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly)))
            .Where(found => found.method != null && found.method.GetParameters().Length == 0).ToList();
        methods.ForEach(found => found.method.Invoke(found.behaviour, null));
        if (methods.Count > 0) Engine.Frame(FrameLength);
        return methods.Count > 0;
    }

    static void Menu()
    {
        Camera();
        var audio = new GameObject("AudioManager");
        // Clips are numbered from 1: Sound("Shoot", 2) gives Shoot1 and Shoot2.
        audio.AddComponent<AudioManager>().sounds = new[] { Sound("Shoot", 2), Sound("Explode", 2), Sound("Coin", 1) };
        audio.AddComponent<Singelton>();
        new GameObject("SceneLoader").AddComponent<SceneLoader>();
    }

    static void Game()
    {
        Camera();
        new GameObject("SceneLoader").AddComponent<SceneLoader>();
        GameObject canvas = new GameObject("Canvas"), sellCanvas = new GameObject("SellCanvas"), upgradeCanvas = new GameObject("UpgradeCanvas");

        var levelManager = new GameObject("LevelManager").AddComponent<LevelManager>();
        // This order fixes the indexes for texts, amounts and planes alike: koko 0, strawberry 1,
        // vanila 2.
        Set(levelManager, "ingredientTexts", ingredients.Select(ingredient => Text(ingredient, canvas)).ToArray());
        Set(levelManager, "ingredientAmounts", new int[ingredients.Length]);
        Set(levelManager, "sellCanvas", sellCanvas);
        Set(levelManager, "upgradeCanvas", upgradeCanvas);
        // Must follow the Set calls. Only a Text array that is still null gets filled, while Text
        // fields are always replaced.
        Texts(levelManager, canvas);

        var selling = new GameObject("Selling").AddComponent<Selling>();
        Set(selling, "sellCanvas", sellCanvas);
        foreach (var donut in new[] { "vanilaKokoDonutCosts", "kokoStrawDonutCosts", "vanilaStrawDonutCosts" }) Set(selling, donut, new[] { 3, 2 });
        Texts(selling, sellCanvas);

        var upgradeController = new GameObject("UpgradeController").AddComponent<UpgradeController>();
        upgradeController.shotSpeed = 30; // above shotSpeedMaxUpgrades, as its Tooltip asks, so that the gun's cooldown applies
        Set(upgradeController, "upgradeCanvas", upgradeCanvas);
        foreach (var block in new[] { "bullSpeedBlock", "bullDamageBlock", "shotSpeedBlock" })
        {
            var max = Text(block, upgradeCanvas);
            max.text = "MAX";
            // Starts inactive, so FindObjectsOfType skips it until something activates it.
            max.gameObject.SetActive(false);
            Set(upgradeController, block, max.gameObject);
        }
        Texts(upgradeController, upgradeCanvas);

        // A trigger, so its overlaps send OnTriggerEnter2D. Planes and borders are solid and send
        // OnCollisionEnter2D to each other.
        var bullet = Body("Bullet", new Vector2(0.2f, 0.4f), true);
        bullet.tag = "Bullet";
        bullet.AddComponent<Bullet>();

        var gun = new GameObject("Gun");
        gun.transform.position = new Vector2(0, -4.5f);
        gun.AddComponent<Rigidbody2D>();
        var gunController = gun.AddComponent<GunController>();
        gunController.bullet = bullet;
        gunController.gunPos = Child("GunPos", gun, 0.6f).transform;

        Set(new GameObject("PlaneSpawner").AddComponent<PlaneSpawner>(), "planes", ingredients.Select(PlanePrefab).ToArray());

        // Just past the screen's left, right and top, so that planes and bullets that leave are destroyed.
        Border(-12, 0, 1, 20);
        // Inner edges lie at x = ±11.5 and y = 6.5. A plane 1.2 wide starting from x = ±10 touches
        // the far side after 20.9 units.
        Border(12, 0, 1, 20);
        Border(0, 7, 30, 1);
    }

    static void End()
    {
        Camera();
        new GameObject("SceneLoader").AddComponent<SceneLoader>();
    }

    static void Camera()
    {
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>().transform.position = new Vector3(0, 0, -10);
    }

    static Sound Sound(string name, int clips) =>
        new Sound { name = name, clip = Enumerable.Range(1, clips).Select(i => new AudioClip { name = name + i }).ToArray() };

    static GameObject PlanePrefab(string ingredient, int ingredientIndex)
    {
        var plane = Body(ingredient + "Plane", new Vector2(1.2f, 0.6f), false);
        var script = plane.AddComponent<Plane>();
        Set(script, "rb", plane.GetComponent<Rigidbody2D>());
        Set(script, "ingredientIndex", ingredientIndex);
        Set(script, "planeSpeed", 4f); // crosses the 20 units between the spawn points in about five seconds
        Set(script, "planeSpeedDif", 0.2f); // the same share of planeSpeed as the scripts' defaults
        var healthBar = Child("HealthBar", plane, 0.5f);
        Set(healthBar.AddComponent<HealthBar>(), "hpBar", Child("Hp", healthBar, 0).transform);
        return plane;
    }

    // A prefab, kept inactive: a rigidbody with a box collider.
    static GameObject Body(string name, Vector2 size, bool isTrigger)
    {
        var body = new GameObject(name);
        body.AddComponent<Rigidbody2D>();
        var collider = body.AddComponent<BoxCollider2D>();
        collider.size = size;
        collider.isTrigger = isTrigger;
        // Inactive, so the prefab itself never wakes, moves or collides; only its copies do.
        body.SetActive(false);
        return body;
    }

    static GameObject Child(string name, GameObject parent, float above)
    {
        var child = new GameObject(name);
        child.transform.parent = parent.transform;
        // Set after the parent, so it is an offset from the parent however a parent change treats
        // positions.
        child.transform.localPosition = new Vector2(0, above);
        return child;
    }

    static void Border(float x, float y, float width, float height)
    {
        var border = new GameObject("Border");
        border.transform.position = new Vector2(x, y);
        border.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
    }

    static Text Text(string name, GameObject canvas) => Child(name, canvas, 0).AddComponent<Text>();

    // Each Text, and pair of Texts, that the behaviour names and the scene has not set: a Text on the canvas named after its field.
    static void Texts(MonoBehaviour owner, GameObject canvas)
    {
        // A Text array field X gets the texts X0 and X1.
        foreach (var field in owner.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
            if (field.FieldType == typeof(Text)) field.SetValue(owner, Text(field.Name, canvas));
            else if (field.FieldType == typeof(Text[]) && field.GetValue(owner) == null) field.SetValue(owner, new[] { Text(field.Name + 0, canvas), Text(field.Name + 1, canvas) });
    }

    // Serialized private fields are set by reflection, as Unity's scene loader does.
    static void Set(object owner, string field, object value) =>
        owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(owner, value);
}
