/*
 * When E is held and an enemy is in the trigger, spawns the attack prefab at the enemy, waits 0.3
 * seconds, then destroys it.
 */
using System.Collections;
using UnityEngine;

public class WolfAttack : MonoBehaviour
{
    public GameObject attack;

    private bool isAttacking;

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.CompareTag("Enemy") && Input.GetKey(KeyCode.E) && isAttacking == false)
        {
            // Set before the coroutine starts, so stay callbacks during the wait cannot start a
            // second attack.
            isAttacking = true;
            StartCoroutine(Attack(collision.gameObject));
        }
    }

    IEnumerator Attack(GameObject enemy)
    {
        Instantiate(attack, enemy.transform.position, Quaternion.identity);
        yield return new WaitForSeconds(.3F);
        Destroy(enemy.gameObject);
        isAttacking = false;
    }

    private void OnEnable()
    {

    }

    private void OnDisable()
    {

    }
}
