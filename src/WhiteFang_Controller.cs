/*
 * Power doubles how much a growing tile widens, from 0.2 to 0.4; reset restores 0.2.
 */
using UnityEngine;

public class WhiteFang_Controller : Boat_BaseController
{
    public override void Power()
    {
        StackController.DefaultCenter.scaleGrowX = 0.4f;
    }

    public override void ResetStateNoPower()
    {
        StackController.DefaultCenter.scaleGrowX = 0.2f;
    }
}
