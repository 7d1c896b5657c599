/*
 * When either player enters the trigger, invokes the EventsLauncher actions on this object and
 * swaps a child sprite to the pressed look.
 */
using UnityEngine;

public class PressurePlate : MonoBehaviour
{
    private EventsLauncher eL;

    public Sprite pressurePlatePressedSprite;

    private bool activated;

    private void Awake()
    {
        eL = GetComponent<EventsLauncher>();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("PersonPlayer") || collision.CompareTag("WolfPlayer"))
        {
            // The sound plays only on the first entry; the actions and the sprite swap repeat on
            // every entry.
            if (!activated) 
            {
                Instantiate(GameManager.instance.pressurePlateSound);
            }
            
            eL.Actions.Invoke();
            GetComponentInChildren<SpriteRenderer>().sprite = pressurePlatePressedSprite;

            activated = true;
        }
    }
}
