/*
 * Latches once when an object tagged Box stays in the trigger: it plays the plate sound, shows the
 * pressed sprite and invokes the EventsLauncher actions.
 */
using UnityEngine;

public class PressurePlate3 : MonoBehaviour
{
    public Sprite pressedSrite;
    private bool activated;
    
    private EventsLauncher eL;

    private void Awake()
    {
        eL = GetComponent<EventsLauncher>();
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.CompareTag("Box"))
        {
            // The flag turns every later stay callback into a no-op, so the plate never releases.
            if (activated == false)
            {
                Instantiate(GameManager.instance.pressurePlateSound);
                GetComponentInChildren<SpriteRenderer>().sprite = pressedSrite;
                activated = true;
                eL.Actions.Invoke();
            }
        }

    }
}
