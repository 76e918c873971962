/*
 * Power raises the scene manager's score multiplier to 1.3; resetting without power restores 1.
 */
using UnityEngine;

public class Tiny_Controller : Boat_BaseController
{
    public override void Power()
    {
        GameSceneManager.DefaultCenter.multiplierScore = 1.3f;
    }

    public override void ResetStateNoPower()
    {
        GameSceneManager.DefaultCenter.multiplierScore = 1f;
    }
}
