/*
 * Awake creates new Controls and caches this object's Rigidbody2D and Animator, which must already
 * be added by then; OnEnable then enables the movement input.
 */
using UnityEngine;

public class PlayerComponents : MonoBehaviour
{
    public Controls c;
    public Rigidbody2D rB;
    public Animator a;

    private void Awake()
    {
        c = new Controls();
        rB = GetComponent<Rigidbody2D>();
        a = GetComponent<Animator>();
    }

    private void OnEnable()
    {
        c.Enable();
    }
}
