/*
 * Moves one player from a Vector2 movement input. Update samples the input each frame into dir,
 * and FixedUpdate turns the latest sample into a velocity and a set of walking and facing animator
 * bools. A player whose type is not BluePlayer has the horizontal input mirrored, so the same
 * press moves it the opposite way on x. While touching another tagged player, the physics callback
 * pushes the blue player up and any other player down.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    /// <summary>
    /// Read once in Start, so changing it later affects neither the mirroring nor the push
    /// direction.
    /// </summary>
    public PlayerType playerType;
    public float collisionForce;
    /// <summary>
    /// Velocity is dir times this times the step delta, which inside FixedUpdate is the fixed
    /// timestep; for example, 300 with a 0.02 step and full input gives 6 units per second.
    /// </summary>
    public float movementSpeed;
    public float rotationSpeed;

    private PlayerComponents pC;

    /// <summary>
    /// Latest input sample, written in Update and read in FixedUpdate and Rotation; FixedUpdate may
    /// run zero or several times per sample.
    /// </summary>
    private Vector2 dir;

    private bool collisionOtherPlayer = false;

    private bool bluePlayer =  false;

    private void Awake()
    {
        // Requires a PlayerComponents on the same GameObject; without it, every later access
        // through pC throws.
        pC = GetComponent<PlayerComponents>();
    }

    private void Start()
    {
        if (playerType == PlayerType.BluePlayer)
        {
            bluePlayer = true;
        }
    }

    private void Update()
    {
        GetMovementValue();
    }

    private void FixedUpdate()
    {
        Movement();
    }

    private void GetMovementValue()
    {
        dir = pC.c.Player.MovementDir.ReadValue<Vector2>();
    }

    private void Movement()
    {
        if (collisionOtherPlayer == false)
        {
            if (bluePlayer == true)
            {
                pC.rB.velocity = dir * movementSpeed * Time.deltaTime;

                // Vertical input wins: any nonzero y picks the up or down animation even when x is
                // also nonzero, so diagonal movement shows vertical walking.
                if (dir.y > 0)
                {
                    pC.a.SetBool("WalkingUp", true);
                    pC.a.SetBool("WalkingRight", false);
                    pC.a.SetBool("WalkingLeft", false);
                    pC.a.SetBool("WalkingDown", false);

                    pC.a.SetBool("LookUp", true);
                    pC.a.SetBool("LookDown", false);
                    pC.a.SetBool("LookRight", false);
                    pC.a.SetBool("LookLeft", false);
                }
                if (dir.y < 0)
                {
                    pC.a.SetBool("WalkingUp", false);
                    pC.a.SetBool("WalkingRight", false);
                    pC.a.SetBool("WalkingLeft", false);
                    pC.a.SetBool("WalkingDown", true);

                    pC.a.SetBool("LookUp", false);
                    pC.a.SetBool("LookDown", true);
                    pC.a.SetBool("LookRight", false);
                    pC.a.SetBool("LookLeft", false);
                }
                if (dir.y == 0)
                {
                    if (dir.x > 0)
                    {
                        pC.a.SetBool("WalkingUp", false);
                        pC.a.SetBool("WalkingRight", true);
                        pC.a.SetBool("WalkingLeft", false);
                        pC.a.SetBool("WalkingDown", false);

                        pC.a.SetBool("LookUp", false);
                        pC.a.SetBool("LookDown", false);
                        pC.a.SetBool("LookRight", true);
                        pC.a.SetBool("LookLeft", false);
                    }

                    if (dir.x < 0)
                    {
                        pC.a.SetBool("WalkingUp", false);
                        pC.a.SetBool("WalkingRight", false);
                        pC.a.SetBool("WalkingLeft", true);
                        pC.a.SetBool("WalkingDown", false);

                        pC.a.SetBool("LookUp", false);
                        pC.a.SetBool("LookDown", false);
                        pC.a.SetBool("LookRight", false);
                        pC.a.SetBool("LookLeft", true);
                    }

                    // With no input, only the walking bools are cleared; the Look bools keep their
                    // last values, so the idle pose keeps facing the last direction moved.
                    if (dir.x == 0)
                    {
                        pC.a.SetBool("WalkingUp", false);
                        pC.a.SetBool("WalkingRight", false);
                        pC.a.SetBool("WalkingLeft", false);
                        pC.a.SetBool("WalkingDown", false);
                    }
                }

            }
            else
            {
                // Local copy shadows the field and mirrors x, so input (1, 0) becomes (-1, 0); the
                // animation checks below use the mirrored value, so that press moves left and sets
                // WalkingLeft and LookLeft.
                Vector2 dir = new Vector2(this.dir.x * -1, this.dir.y);

                pC.rB.velocity = dir * movementSpeed * Time.deltaTime;

                if (dir.y > 0)
                {
                    pC.a.SetBool("WalkingUp", true);
                    pC.a.SetBool("WalkingRight", false);
                    pC.a.SetBool("WalkingLeft", false);
                    pC.a.SetBool("WalkingDown", false);

                    pC.a.SetBool("LookUp", true);
                    pC.a.SetBool("LookDown", false);
                    pC.a.SetBool("LookRight", false);
                    pC.a.SetBool("LookLeft", false);
                }
                if (dir.y < 0)
                {
                    pC.a.SetBool("WalkingUp", false);
                    pC.a.SetBool("WalkingRight", false);
                    pC.a.SetBool("WalkingLeft", false);
                    pC.a.SetBool("WalkingDown", true);

                    pC.a.SetBool("LookUp", false);
                    pC.a.SetBool("LookDown", true);
                    pC.a.SetBool("LookRight", false);
                    pC.a.SetBool("LookLeft", false);
                }
                if (dir.y == 0)
                {
                    if (dir.x > 0)
                    {
                        pC.a.SetBool("WalkingUp", false);
                        pC.a.SetBool("WalkingRight", true);
                        pC.a.SetBool("WalkingLeft", false);
                        pC.a.SetBool("WalkingDown", false);

                        pC.a.SetBool("LookUp", false);
                        pC.a.SetBool("LookDown", false);
                        pC.a.SetBool("LookRight", true);
                        pC.a.SetBool("LookLeft", false);
                    }

                    if (dir.x < 0)
                    {
                        pC.a.SetBool("WalkingUp", false);
                        pC.a.SetBool("WalkingRight", false);
                        pC.a.SetBool("WalkingLeft", true);
                        pC.a.SetBool("WalkingDown", false);

                        pC.a.SetBool("LookUp", false);
                        pC.a.SetBool("LookDown", false);
                        pC.a.SetBool("LookRight", false);
                        pC.a.SetBool("LookLeft", true);
                    }

                    if (dir.x == 0)
                    {
                        pC.a.SetBool("WalkingUp", false);
                        pC.a.SetBool("WalkingRight", false);
                        pC.a.SetBool("WalkingLeft", false);
                        pC.a.SetBool("WalkingDown", false);
                    }
                }
            }
        }
    }

    private void Rotation()
    {
        // Quaternion.Euler receives dir widened to a Vector3 with z zero, so x and y input scaled
        // by rotationSpeed become degrees about the x and y axes.
        transform.rotation = Quaternion.Euler(dir * rotationSpeed);
    }

    /// <summary>
    /// Runs each physics step while in contact with an object tagged WolfPlayer or PersonPlayer.
    /// </summary>
    private void OnCollisionStay2D(Collision2D collision)
    {
        if (collision.transform.CompareTag("WolfPlayer") || collision.transform.CompareTag("PersonPlayer"))
        {
            collisionOtherPlayer = true;

            if (bluePlayer == true)
            {
                // The push is scaled by the step delta, and Movement reassigns velocity every
                // FixedUpdate, so the force shifts motion step by step instead of building up.
                pC.rB.AddForce(Vector2.up * collisionForce * Time.deltaTime);
            }
            else
            {
                pC.rB.AddForce(Vector2.down * collisionForce * Time.deltaTime);
            }

            collisionOtherPlayer = false;
        }            
    }
}
