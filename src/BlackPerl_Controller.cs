/*
 * Power stretches every child tile under the stack controller to its maxSize on x, with y and z
 * scale at 1; resetting without power does nothing.
 */
using UnityEngine;

public class BlackPerl_Controller : Boat_BaseController
{
    public override void Power()
    {
        for (int i = 0; i < StackController.DefaultCenter.transform.childCount; i++)
        {
            StackController.DefaultCenter.transform.GetChild(i).localScale = new Vector3(StackController.DefaultCenter.maxSize, 1 ,1);
        }
    }

    public override void ResetStateNoPower()
    {

    }
}
