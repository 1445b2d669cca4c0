// Stand-in for the Online Maps kit's control bases and 2D marker drawer, which the kit files in src/ derive from.
using System;
using UnityEngine;

public class OnlineMapsControlBase : MonoBehaviour
{
    public static OnlineMapsControlBase instance;

    public Action OnDrawMarkers;

    protected OnlineMaps map
    {
        get { return GetComponent<OnlineMaps>(); }
    }

    protected void OnEnable()
    {
        instance = this;
    }

    public virtual bool GetCoords(Vector2 position, out double lng, out double lat)
    {
        lng = lat = 0;
        return false;
    }

    public virtual void SetTexture(Texture2D texture)
    {
    }
}

public class OnlineMapsControlBase3D : OnlineMapsControlBase
{
    public Camera activeCamera;
    public Collider cl;
    public Renderer rendererInstance;
}

public abstract class OnlineMapsMarker2DDrawer : OnlineMapsMarkerDrawerBase
{
}
