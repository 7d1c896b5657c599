/*
 * Holds one UnityEvent, created up front, that runs its listeners whenever Actions.Invoke is
 * called.
 */
using UnityEngine;
using UnityEngine.Events;

public class EventsLauncher : MonoBehaviour
{
    public UnityEvent Actions = new UnityEvent();
}
