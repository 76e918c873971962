/*
 * Scrolls the named texture's offset on this renderer's material each frame, set from total
 * elapsed time times each axis speed, so the offset is not accumulated.
 */
using UnityEngine;

public class ScrollOffsetSecondaryAlbedoShader : MonoBehaviour
{
    public string namePropertyShaderTexture = "_DetailAlbedoMap";
    public float scrollSpeedX;
    public float scrollSpeedY = 0.5f;
    Renderer rend;

    void Start()
    {
        rend = GetComponent<Renderer>();
    }

    void Update()
    {
        float offsetX = Time.time * scrollSpeedX;
        float offsetY = Time.time * scrollSpeedY;
        rend.material.SetTextureOffset(namePropertyShaderTexture, new Vector2(offsetX, offsetY));
    }
}
