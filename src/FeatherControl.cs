/*
 * A one-use pickup. While a Player-tagged collider overlaps it and that player has fewer than
 * three jumps, it adds plusCount to the player's jumpTimes and turns the IsExist animator
 * parameter off.
 */
using UnityEngine;

public class FeatherControl : MonoBehaviour
{
    private PlayerControl pc;
    private bool isExist = true;
    public int plusCount = 1;

    private Animator anim;
    private void Start()
    {
        anim = GetComponent<Animator>();
    }

    private void Update()
    {
        
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        Debug.Log("1");
        if (collision.transform.CompareTag("Player"))
        {
            pc = collision.GetComponent<PlayerControl>();
        }
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if(pc != null)
        {
            // A player already holding three jumps leaves the pickup unspent, so it can still be
            // collected after a jump is used.
            if (isExist && pc.jumpTimes < 3)
            {
                isExist = false;
                pc.jumpTimes+= plusCount;
                anim.SetBool("IsExist", isExist);
            }
        }
    }
}
