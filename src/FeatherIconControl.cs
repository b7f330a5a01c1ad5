/*
 * Each physics step, shows the player's stored jump count on three icon animators by setting how
 * many have IsHave true. When the player presses jump with no jumps stored, it fires a refusal
 * trigger.
 */
using UnityEngine;

public class FeatherIconControl : MonoBehaviour
{
    private int jumpTimes;
    private bool isFirstEmptyPress = true;

    public Transform bird;
    public PlayerControl pc;
    public Animator icon1;
    public Animator icon2;
    public Animator icon3;
    public Animator no;

    void Update()
    {
        // Copying bird's scale each frame makes this object flip whenever bird is mirrored.
        transform.localScale = bird.localScale;
    }

    private void FixedUpdate()
    {
        jumpTimes = pc.jumpTimes;
        if (jumpTimes == 0)
        {
            icon1.SetBool("IsHave", false);
            icon2.SetBool("IsHave", false);
            icon3.SetBool("IsHave", false);
            // rInputJumpFrame is 1 only on the first physics step of a press, so holding jump
            // fires at most once. The first such press after the count leaves one is skipped; only
            // later presses fire NoTrigger.
            if (pc.inputJump && pc.rInputJumpFrame == 1)
            {
                if (!isFirstEmptyPress)
                {
                    no.SetTrigger("NoTrigger");
                }
                isFirstEmptyPress = false;
            }
        }
        else if (jumpTimes == 1)
        {
            // A count of one re-arms the skip of the first empty press.
            isFirstEmptyPress = true;
            icon1.SetBool("IsHave", true);
            icon2.SetBool("IsHave", false);
            icon3.SetBool("IsHave", false);
        }
        else if (jumpTimes == 2)
        {
            icon1.SetBool("IsHave", true);
            icon2.SetBool("IsHave", true);
            icon3.SetBool("IsHave", false);
        }
        else if (jumpTimes == 3)
        {
            icon1.SetBool("IsHave", true);
            icon2.SetBool("IsHave", true);
            icon3.SetBool("IsHave", true);
        }
    }
}
