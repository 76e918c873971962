/*
 * Editor-created asset holding one boat's prefab, display name, description and purchase cost.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "DataBoat.asset", menuName = "Inventory/Boat", order = 2)]
public class DataBoat : ScriptableObject
{
    public GameObject prefab;

    public string nameBoat;
    public string description;

    public float cost;
}
