/*
 * A one-use launcher. While the player overlaps it, it starts a spring jump by setting the
 * player's jump flags and clearing rJumpFrame, without spending jumpTimes, then turns the IsExist
 * animator parameter off.
 */
using UnityEngine;

public class JumperControl : MonoBehaviour
{
    private PlayerControl pc;
    private bool isExist = true;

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
        if (collision.transform.CompareTag("Player"))
        {
            pc = collision.GetComponent<PlayerControl>();
        }
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (pc != null)
        {
            if (isExist)
            {
                isExist = false;
                pc.isSpJumping = true;
                pc.isJumping = true;
                // Clearing the counter gives the spring jump its full spJumpFrames of upward
                // speed, even mid-jump.
                pc.rJumpFrame = 0;
                anim.SetBool("IsExist", isExist);
            }
        }
    }
}
