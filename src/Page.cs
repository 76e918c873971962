/*
 * Base page that drives an Animator on the same object: show and hide set the Action integer to
 * showAction or hideAction, then fire ChangeState.
 */
using UnityEngine;

public class Page : MonoBehaviour
{
    public int showAction = 1;
    public int hideAction = -1;

    Animator anim;

    void Awake()
    {
        anim = GetComponent<Animator>();
    }

    public virtual void ShowPage()
    {
        anim.SetInteger("Action", showAction);
        anim.SetTrigger("ChangeState");
    }

    public virtual void HidePage()
    {
        anim.SetInteger("Action", hideAction);
        anim.SetTrigger("ChangeState");
    }
}
