using UnityEngine;

/// <summary>
/// Use this component if you need to display a large number of markers (over 1,000) or a large number of lines (over 100).
/// The map is drawn on the texture, so the component supports the drawing of many objects without loss of performance.
/// This component also works with uLui. It allows use of all map functions, like: overlays, gestures, tooltips.
/// The disadvantage of this component is: it does not display high-resolution map and on high zoom tiles are blurry. This is the drawback, which exists since Unity 4.6.
/// </summary>
[RequireComponent(typeof (MeshRenderer))]
[AddComponentMenu("Infinity Code/Online Maps/Controls/Texture")]
[System.Serializable]
public class OnlineMapsTextureControl : OnlineMapsControlBase3D
{
    /// <summary>
    /// Current instance of Texture Control 
    /// </summary>
    public static OnlineMapsTextureControl instance
    {
        get { return OnlineMapsControlBase.instance as OnlineMapsTextureControl; }
    }

    /// <summary>
    /// Returns the coordinates by the position on the map
    /// </summary>
    /// <param name="position">Position on map</param>
    /// <param name="lng">Longitude</param>
    /// <param name="lat">Latitude</param>
    /// <returns>true - if position is over map, otherwise false.</returns>
    public override bool GetCoords(Vector2 position, out double lng, out double lat)
    {
        lng = lat = 0;
        RaycastHit hit;
        // A ray that misses the collider within 100000 units leaves lng and lat at 0 and returns
        // false, so callers must check the result.
        if (!cl.Raycast(activeCamera.ScreenPointToRay(position), out hit, 100000)) return false;
        if (rendererInstance == null || rendererInstance.sharedMaterial == null || rendererInstance.sharedMaterial.mainTexture == null) return false;

        // UV coordinates run from 0 to 1 with the map centre at 0.5; shifting by 0.5 gives a
        // signed offset from the centre, scaled by zoomCoof.
        Vector2 offset = hit.textureCoord;
        float zoomCoof = map.zoomCoof;
        offset.x = (offset.x - 0.5f) * zoomCoof;
        offset.y = (offset.y - 0.5f) * zoomCoof;

        // Tile counts use integer division, so a 1000-pixel width gives 3 tiles and any remainder
        // is ignored.
        int countX = map.width / 256;
        int countY = map.height / 256;

        double tileX, tileY;
        map.GetTilePosition(out tileX, out tileY);

        tileX += countX * offset.x;
        // Texture V grows upward while tile Y grows downward, hence the subtraction; for example
        // an offset of 0.25 with 4 tiles moves one tile north.
        tileY -= countY * offset.y;

        map.projection.TileToCoordinates(tileX, tileY, map.zoom, out lng, out lat);
        return true;
    }

    /// <summary>
    /// Sets the texture.
    /// </summary>
    /// <param name="texture">Texture.</param>
    public override void SetTexture(Texture2D texture)
    {
        base.SetTexture(texture);

        GetComponent<Renderer>().sharedMaterial.mainTexture = texture;
    }
}
