/*
 * Destroys this object as soon as a Player-tagged collider enters its trigger.
 */
using UnityEngine;

public class KeyControl : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.transform.CompareTag("Player"))
        {
            Destroy(gameObject);
        }
    }
}
