// Stand-in for the Online Maps kit's markers and their managers: items held in memory on the manager components.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OnlineMapsInteractiveElementManager<TManager, TItem> : MonoBehaviour, IEnumerable<TItem>
    where TManager : OnlineMapsInteractiveElementManager<TManager, TItem>
{
    public static TManager instance;

    public List<TItem> items = new List<TItem>();

    protected void OnEnable()
    {
        instance = (TManager)this;
    }

    public static TItem AddItem(TItem item)
    {
        instance.items.Add(item);
        return item;
    }

    public static void RemoveAllItems()
    {
        instance.items.Clear();
    }

    public IEnumerator<TItem> GetEnumerator()
    {
        return items.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }
}

public class OnlineMapsMarkerManager : OnlineMapsInteractiveElementManager<OnlineMapsMarkerManager, OnlineMapsMarker>
{
    public static OnlineMapsMarker CreateItem(Vector2 position, string label)
    {
        return AddItem(new OnlineMapsMarker { position = position, label = label });
    }
}

public class OnlineMapsMarkerBase
{
    // x = longitude, y = latitude
    public Vector2 position;
    public string label;
    public float scale = 1;
    public bool enabled = true;
    public OnlineMapsRange range = new OnlineMapsRange();
    public Action<OnlineMapsMarkerBase> OnClick;

    private readonly Dictionary<string, object> data = new Dictionary<string, object>();

    public object this[string key]
    {
        get { object value; return data.TryGetValue(key, out value) ? value : null; }
        set { data[key] = value; }
    }

    public void GetPosition(out double lng, out double lat)
    {
        lng = position.x;
        lat = position.y;
    }

    // The host's click on the marker.
    public void Click()
    {
        if (OnClick != null) OnClick(this);
    }
}

public class OnlineMapsMarker : OnlineMapsMarkerBase
{
    public Color32[] colors;
    public int width, height;
    public bool locked;

    // Bottom-centre of the marker at the given pixel.
    public OnlineMapsVector2i GetAlignedPosition(int px, int py)
    {
        // Always bottom-centre in this stub, where the Online Maps marker offsets by its align
        // setting, which is bottom by default.
        return new OnlineMapsVector2i(px - width / 2, py - height);
    }
}
