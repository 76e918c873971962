/*
 * Power sets the scene manager's life value to 2; resetting without power restores 1.
 */
using UnityEngine;

public class Birda_Controller : Boat_BaseController
{
    public override void Power()
    {
        GameSceneManager.DefaultCenter.life = 2;
    }

    public override void ResetStateNoPower()
    {
        GameSceneManager.DefaultCenter.life = 1;
    }
}
