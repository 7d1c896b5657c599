// Plays the engine's part: builds a scene from the game's classes, delivers input and contacts, steps frames.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.InputSystem;

// The manager is added first: AddComponent runs its Awake at once, which sets
// GameManager.instance, and clones of its sound object are counted below as "PlateSound(Clone)".
new GameObject("GameManager").AddComponent<GameManager>().pressurePlateSound = new GameObject("PlateSound");
var blue = Example.Player("BluePlayer", "PersonPlayer", PlayerType.BluePlayer);
var red = Example.Player("RedPlayer", "WolfPlayer", PlayerType.RedPlayer);
red.AddComponent<WolfAttack>().attack = new GameObject("AttackEffect");
var plate = Plate("Plate", "the door opens");
plate.AddComponent<PressurePlate>().pressurePlatePressedSprite = new Sprite { name = "PlatePressed" };
var plate3 = Plate("Plate3", "the gate opens");
plate3.AddComponent<PressurePlate3>().pressedSrite = new Sprite { name = "Plate3Pressed" };
var box = new GameObject("Box") { tag = "Box" }.AddComponent<Collider2D>();
var enemy = new GameObject("Enemy") { tag = "Enemy" }.AddComponent<Collider2D>();

// Each pass sets the one shared movement value and runs a 0.02 s frame; the first Step also runs
// Start once on every component.
foreach (var m in new[] { new Vector2(1, 0), new Vector2(0, 1), new Vector2(0, 0) })
{
    InputAction.movement = m;
    Scene.Step(0.02f);
    Console.WriteLine($"input {m}: {Show(blue)}; {Show(red)}");
}
// SendMessage reaches every component of the object, so each player's scripts get a contact whose
// transform is the other player's.
blue.SendMessage("OnCollisionStay2D", new Collision2D { transform = red.transform });
red.SendMessage("OnCollisionStay2D", new Collision2D { transform = blue.transform });
Console.WriteLine($"players touch: {Show(blue)}; {Show(red)}");

Console.WriteLine("the players step on the plate; the box rests on plate 3 twice");
plate.SendMessage("OnTriggerEnter2D", blue.GetComponent<Collider2D>());
plate.SendMessage("OnTriggerEnter2D", red.GetComponent<Collider2D>());
plate3.SendMessage("OnTriggerStay2D", box);
plate3.SendMessage("OnTriggerStay2D", box);
Console.WriteLine($"sounds: {Count("PlateSound(Clone)")}; sprites: {plate.GetComponent<SpriteRenderer>().sprite.name}, {plate3.GetComponent<SpriteRenderer>().sprite.name}");

// E is not in Input.held yet, so any GetKey(KeyCode.E) during this contact returns false.
red.SendMessage("OnTriggerStay2D", enemy);
Console.WriteLine($"wolf near the enemy without E: attacks {Count("AttackEffect(Clone)")}");
Input.held.Add(KeyCode.E);
red.SendMessage("OnTriggerStay2D", enemy);
Console.WriteLine($"holding E: attacks {Count("AttackEffect(Clone)")}, enemy in the scene: {Scene.objects.Contains(enemy.gameObject)}");
// Twenty 0.02 s steps advance the scene clock by about 0.4 s, so a coroutine waiting less than
// that resumes inside this loop.
for (int i = 0; i < 20; i++)
{
    Scene.Step(0.02f);
}
Console.WriteLine($"after 0.4 s: enemy in the scene: {Scene.objects.Contains(enemy.gameObject)}");

GameObject Plate(string name, string opens)
{
    var g = new GameObject(name);
    g.AddComponent<SpriteRenderer>();
    g.AddComponent<EventsLauncher>().Actions.AddListener(() => Console.WriteLine($"{name}: {opens}"));
    return g;
}

string Show(GameObject g)
{
    var flags = new[] { "WalkingUp", "WalkingDown", "WalkingLeft", "WalkingRight", "LookUp", "LookDown", "LookLeft", "LookRight" };
    return $"{g.name} velocity {g.GetComponent<Rigidbody2D>().velocity} {string.Join(" ", flags.Where(g.GetComponent<Animator>().GetBool))}";
}

// Matches exact names, so Instantiate's clones, named with "(Clone)" appended, are told apart from
// their originals, and destroyed objects drop out of the count.
int Count(string name) => Scene.objects.Count(o => o.name == name);

// A player as the scene holds it; the tests build theirs here too.
public static class Example
{
    /// <summary>
    /// AddComponent runs Awake and OnEnable at once, so PlayerComponents finds the Rigidbody2D and
    /// Animator only because they are added before it, and PlayerMovement's fields are set after
    /// its Awake has already run.
    /// </summary>
    public static GameObject Player(string name, string tag, PlayerType type)
    {
        var g = new GameObject(name) { tag = tag };
        g.AddComponent<Rigidbody2D>();
        g.AddComponent<Animator>();
        g.AddComponent<Collider2D>();
        g.AddComponent<PlayerComponents>();
        var m = g.AddComponent<PlayerMovement>();
        m.playerType = type;
        m.movementSpeed = 100;
        m.collisionForce = 500;
        return g;
    }
}
