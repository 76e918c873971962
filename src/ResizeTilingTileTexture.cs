/*
 * Each frame copies transformScaler's x scale into the main texture tiling, and its negation with
 * y -1 into the detail albedo tiling.
 */
using UnityEngine;

public class ResizeTilingTileTexture : MonoBehaviour
{

	public Transform transformScaler;

    private Renderer rend;

    void Start()
    {
		rend = GetComponent<Renderer>();
    }

    void Update()
    {
		rend.material.SetTextureScale( "_MainTex", new Vector2( transformScaler.localScale.x, 1 ) );
        rend.material.SetTextureScale("_DetailAlbedoMap", new Vector2(-transformScaler.localScale.x, -1));
    }

}
