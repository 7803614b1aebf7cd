/*
 * Drives the pet Animator through its integer state parameter: SetIdle writes 0, SetFly1 writes 1,
 * SetFly2 writes 2.
 */
using UnityEngine;

public class PetAction : MonoBehaviour
{

    public Animator animator;

    public void SetIdle()
    {
        animator.SetInteger("state", 0);
    }

    public void SetFly1()
    {
        animator.SetInteger("state", 1);
    }

    public void SetFly2()
    {
        animator.SetInteger("state", 2);
    }


}
