using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.InputSystem;
using Xunit;

// One class: the stand-in's scene is static, so no two tests may run at once.
public class GameTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so this empties the static scene and held keys
    /// first; the scene clock itself is never reset.
    /// </summary>
    public GameTests()
    {
        Scene.objects.Clear();
        Input.held.Clear();
    }

    [Theory]
    [InlineData(1, 0, "WalkingRight LookRight", "WalkingLeft LookLeft")]
    [InlineData(0, 1, "WalkingUp LookUp", "WalkingUp LookUp")]
    [InlineData(0, -1, "WalkingDown LookDown", "WalkingDown LookDown")]
    public void PlayersMoveFromOneInputRedMirroredThenStop(int x, int y, string blueFlags, string redFlags)
    {
        // Red gets one extra FixedUpdate, yet both velocities are expected to be 2 units, red's x
        // mirrored, so a repeated FixedUpdate must not add speed.
        var (blue, red) = Players(new Vector2(x, y));
        red.SendMessage("FixedUpdate");
        Assert.Equal(new Vector2(2 * x, 2 * y), V(blue));
        Assert.Equal(new Vector2(-2 * x, 2 * y), V(red));
        Assert.Equal((blueFlags, redFlags), (Flags(blue), Flags(red)));
        // With input back at zero, one more frame must stop both bodies and keep only the Look
        // flag, the second word of each expected pair.
        InputAction.movement = new Vector2(0, 0);
        Scene.Step(0.02f);
        Assert.Equal((new Vector2(0, 0), new Vector2(0, 0)), (V(blue), V(red)));
        Assert.Equal((blueFlags.Split(' ')[1], redFlags.Split(' ')[1]), (Flags(blue), Flags(red)));
    }

    [Fact]
    public void TouchingPlayersPushApartOtherTagsDoNot()
    {
        var (blue, red) = Players(new Vector2(0, 0));
        blue.SendMessage("OnCollisionStay2D", new Collision2D { transform = Collider("Wall").transform });
        Assert.Equal(new Vector2(0, 0), V(blue));
        // One contact in each direction must push blue to +0.2 and red to -0.2 on y, compared to
        // five decimal places.
        blue.SendMessage("OnCollisionStay2D", new Collision2D { transform = red.transform });
        red.SendMessage("OnCollisionStay2D", new Collision2D { transform = blue.transform });
        Assert.Equal(0.2, V(blue).y, 5);
        Assert.Equal(-0.2, V(red).y, 5);
    }

    [Fact]
    public void PlayersPressThePlateWithOneSound()
    {
        int opened = 0;
        var plate = Plate(() => opened++);
        var pressed = plate.AddComponent<PressurePlate>().pressurePlatePressedSprite = new Sprite();
        plate.SendMessage("OnTriggerEnter2D", Collider("Box"));
        Assert.Equal(0, opened + Count("Sound(Clone)"));
        // Both player tags fire the event, two openings in all, yet only one sound clone is
        // expected.
        plate.SendMessage("OnTriggerEnter2D", Collider("PersonPlayer"));
        plate.SendMessage("OnTriggerEnter2D", Collider("WolfPlayer"));
        Assert.Equal((2, 1), (opened, Count("Sound(Clone)")));
        Assert.Same(pressed, plate.GetComponent<SpriteRenderer>().sprite);
    }

    [Fact]
    public void BoxPressesPlate3Once()
    {
        int opened = 0;
        var plate = Plate(() => opened++);
        var pressed = plate.AddComponent<PressurePlate3>().pressedSrite = new Sprite();
        // A player on plate 3 changes nothing; only the Box does, and two stays in a row must fire
        // once and sound once.
        plate.SendMessage("OnTriggerStay2D", Collider("PersonPlayer"));
        Assert.Equal(0, opened + Count("Sound(Clone)"));
        var box = Collider("Box");
        plate.SendMessage("OnTriggerStay2D", box);
        plate.SendMessage("OnTriggerStay2D", box);
        Assert.Equal((1, 1), (opened, Count("Sound(Clone)")));
        Assert.Same(pressed, plate.GetComponent<SpriteRenderer>().sprite);
    }

    [Fact]
    public void WolfAttackDestroysTheEnemyAfterPointThreeSeconds()
    {
        var wolf = new GameObject("Wolf");
        wolf.AddComponent<WolfAttack>().attack = new GameObject("Attack");
        var enemy = Collider("Enemy");
        enemy.transform.position = new Vector3 { x = 3, y = 1 };
        wolf.SendMessage("OnTriggerStay2D", enemy);
        Input.held.Add(KeyCode.E);
        // The enemy contact came before E was held and this Box contact comes after, so neither
        // may attack.
        wolf.SendMessage("OnTriggerStay2D", Collider("Box"));
        Assert.Equal(0, Count("Attack(Clone)"));
        wolf.SendMessage("OnTriggerStay2D", enemy);
        wolf.SendMessage("OnTriggerStay2D", enemy);
        // Two stays with E held give one clone, and since Instantiate adds it last, Last() is the
        // clone, placed at the enemy's (3, 1).
        Assert.Equal(1, Count("Attack(Clone)"));
        Assert.Equal(enemy.transform.position, Scene.objects.Last().transform.position);
        // The clock carries over from earlier tests, so only the time since the contact counts:
        // the enemy must remain after 0.2 s and be gone after 0.4 s.
        Scene.Step(0.2f);
        Assert.Contains(enemy.gameObject, Scene.objects);
        Scene.Step(0.2f);
        Assert.DoesNotContain(enemy.gameObject, Scene.objects);
        wolf.SendMessage("OnTriggerStay2D", Collider("Enemy"));
        Assert.Equal(2, Count("Attack(Clone)"));
    }

    /// <summary>
    /// One 0.02 s Step runs every component's Start, Update and FixedUpdate with the given input.
    /// </summary>
    static (GameObject, GameObject) Players(Vector2 movement)
    {
        var blue = Example.Player("BluePlayer", "PersonPlayer", PlayerType.BluePlayer);
        var red = Example.Player("RedPlayer", "WolfPlayer", PlayerType.RedPlayer);
        InputAction.movement = movement;
        Scene.Step(0.02f);
        return (blue, red);
    }

    static GameObject Plate(UnityAction action)
    {
        new GameObject("GameManager").AddComponent<GameManager>().pressurePlateSound = new GameObject("Sound");
        var g = new GameObject("Plate");
        g.AddComponent<SpriteRenderer>();
        g.AddComponent<EventsLauncher>().Actions.AddListener(action);
        return g;
    }

    static Collider2D Collider(string tag) => new GameObject(tag) { tag = tag }.AddComponent<Collider2D>();

    static Vector2 V(GameObject g) => g.GetComponent<Rigidbody2D>().velocity;

    static string Flags(GameObject g) => string.Join(" ", new[] { "WalkingUp", "WalkingDown", "WalkingLeft", "WalkingRight", "LookUp", "LookDown", "LookLeft", "LookRight" }.Where(g.GetComponent<Animator>().GetBool));

    static int Count(string name) => Scene.objects.Count(o => o.name == name);
}
