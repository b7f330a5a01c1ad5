/*
 * Keeps an icon number and replaces anim with this object's Animator on Start.
 */
using UnityEngine;

public class FeatherIconAnim : MonoBehaviour
{
    public int iconId;
    public Animator anim;

    private void Start()
    {
        anim = GetComponent<Animator>();
    }

    private void Update()
    {
        
    }
}
