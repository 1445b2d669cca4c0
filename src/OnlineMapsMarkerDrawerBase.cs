/// <summary>
/// Base class for the marker drawers.
/// </summary>
public abstract class OnlineMapsMarkerDrawerBase
{
    /// <summary>
    /// Every drawer uses the single shared OnlineMaps instance rather than its own reference.
    /// </summary>
    protected static OnlineMaps map
    {
        get { return OnlineMaps.instance; }
    }

    /// <summary>
    /// Releases the drawer.
    /// </summary>
    public virtual void Dispose()
    {
    }
}
