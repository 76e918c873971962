/*
 * A boat whose power and reset hooks both do nothing.
 */
using UnityEngine;

public class Speedy_Controller : Boat_BaseController
{
    public override void Power()
    {
        
    }

    public override void ResetStateNoPower()
    {

    }
}
