/*
 * Editor-created asset holding one stage's prefab, display name and the requirements message shown
 * for it.
 */
using UnityEngine;

[CreateAssetMenuAttribute(fileName = "DataStage.asset", menuName = "Inventory/Stage", order = 3)]
public class DataStage : ScriptableObject
{
    public GameObject prefab;

    public string nameStage;
    public string messageRequirements;
}
