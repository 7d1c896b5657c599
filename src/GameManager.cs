/*
 * Awake publishes the most recently woken manager through a static field, so its
 * pressurePlateSound object can be reached from anywhere.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager instance;

    public GameObject pressurePlateSound;

    private void Awake()
    {
        instance = this;
    }
}
