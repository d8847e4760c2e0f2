/*
 * Scrolls the water material's main and detail textures, treating MainFlow and DetailFlow as UV
 * offsets per second. For example, (0.1, 0) shifts one full texture width every 10 seconds.
 */
using UnityEngine;

public class WaterFlow : MonoBehaviour
{
    public Vector2 MainFlow;
    public Vector2 DetailFlow;

    public Material waterMaterial;

    private void Update()
    {
        if (waterMaterial != null)
        {
            waterMaterial.SetTextureOffset("_MainTex", MainFlow * Time.time);
            waterMaterial.SetTextureOffset("_DetailAlbedoMap", DetailFlow * Time.time);
        }
    }
}
