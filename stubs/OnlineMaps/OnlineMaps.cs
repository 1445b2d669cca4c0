// Stand-in for the Online Maps kit's map component: position and zoom held in memory, nothing drawn.
using System;
using UnityEngine;

public class OnlineMaps : MonoBehaviour
{
    public static OnlineMaps instance;

    // x = longitude, y = latitude
    public Vector2 position;
    public int zoom = 3;
    public int width = 1024;
    public int height = 1024;
    public float zoomCoof = 1;
    public OnlineMapsBuffer buffer = new OnlineMapsBuffer();
    public OnlineMapsProjection projection = new OnlineMapsProjection();

    protected void OnEnable()
    {
        instance = this;
    }

    public void GetTilePosition(out double tx, out double ty)
    {
        projection.CoordinatesToTile(position.x, position.y, zoom, out tx, out ty);
    }
}

public class OnlineMapsBuffer
{
    public class RenderState
    {
        public int zoom, width;
        public double longitude, latitude;
        public float zoomCoof = 1;
    }

    public OnlineMapsVector2i bufferPosition = new OnlineMapsVector2i(0, 0);
    public OnlineMapsVector2i frontBufferPosition = new OnlineMapsVector2i(0, 0);
    public RenderState renderState = new RenderState();

    /// <summary>
    /// Draws nothing in this stub, where the Online Maps buffer writes the marker's colors into the
    /// map image.
    /// </summary>
    public void SetColorToBuffer(Color32 color, OnlineMapsVector2i position, int y, int x)
    {
    }
}

// Web Mercator tiles: 2^zoom tiles across the world.
public class OnlineMapsProjection
{
    public void CoordinatesToTile(double lng, double lat, int zoom, out double tx, out double ty)
    {
        double n = 1 << zoom, r = lat * Math.PI / 180;
        tx = (lng + 180) / 360 * n;
        ty = (1 - Math.Log(Math.Tan(r) + 1 / Math.Cos(r)) / Math.PI) / 2 * n;
    }

    public void TileToCoordinates(double tx, double ty, int zoom, out double lng, out double lat)
    {
        double n = 1 << zoom;
        lng = tx / n * 360 - 180;
        lat = Math.Atan(Math.Sinh(Math.PI * (1 - 2 * ty / n))) * 180 / Math.PI;
    }
}

public static class OnlineMapsUtils
{
    public const int tileSize = 256;

    public static void ThreadSleep(int millisecondsTimeout)
    {
        System.Threading.Thread.Sleep(millisecondsTimeout);
    }
}

public struct OnlineMapsVector2i
{
    public int x, y;

    public OnlineMapsVector2i(int x, int y)
    {
        this.x = x;
        this.y = y;
    }
}

public class OnlineMapsRange
{
    public int min = 3, max = 20;

    public bool InRange(int value)
    {
        return value >= min && value <= max;
    }
}
