/*
 * Holds the shared DataShopList asset behind a static DefaultCenter, which the first constructed
 * instance claims.
 */
using UnityEngine;

public class DataContainer : MonoBehaviour {

    #region Singleton
    public static DataContainer DefaultCenter;

    public DataContainer() {
        if (!DefaultCenter) {
            DefaultCenter = this;
        }
    }
    #endregion

    public DataShopList listBoats;


}
