/*
 * Power lowers minToGrowTile to 1 so perfect drops widen tiles sooner; reset restores 2.
 */
using UnityEngine;

public class SuperSail_Controller : Boat_BaseController
{
    public override void Power()
    {
        StackController.DefaultCenter.minToGrowTile = 1;
    }

    public override void ResetStateNoPower()
    {
        StackController.DefaultCenter.minToGrowTile = 2;
    }
}
