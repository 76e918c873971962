/*
 * Contract for a stage: setup, removal, preview show and hide, and an unlock check by stage index.
 * InitStage must supply the directional light before setup uses it.
 */
using UnityEngine;

public abstract class Stage_BaseClass : MonoBehaviour
{
    [HideInInspector] public Transform directionalLight;

    public abstract void SetDefaultStage();
    public abstract void RemoveStage();
    public abstract void ShowPreview();
    public abstract void HidePreview();
    public abstract bool CheckUnlock(int indexStage);

    public void InitStage(Transform directionalLight)
    {
        this.directionalLight = directionalLight;
    }
}
