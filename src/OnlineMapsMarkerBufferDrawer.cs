/*
 * Draws every enabled marker whose zoom range includes the buffer's zoom into the map's pixel
 * buffer, each time the control raises its OnDrawMarkers event. The constructor subscribes Draw to
 * that event and Dispose unsubscribes it. Draw turns the visible part of the buffer into a
 * longitude/latitude box, then filters and orders the markers. SetMarkerToBuffer culls each marker
 * against that box, converts it to buffer pixels and copies its colors. Each marker's locked flag
 * is awaited briefly and then held while its pixels are copied.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Buffer for markers.
/// </summary>
public class OnlineMapsMarkerBufferDrawer : OnlineMapsMarker2DDrawer
{
    /// <summary>
    /// Method to sort markers.
    /// </summary>
    public Func<IEnumerable<OnlineMapsMarker>, IEnumerable<OnlineMapsMarker>> OnSortMarker; 

    /// <summary>
    /// The control whose OnDrawMarkers event this drawer listens to; Dispose sets it to null, so
    /// the drawer cannot be reused afterwards.
    /// </summary>
    private OnlineMapsControlBase control;

    public OnlineMapsMarkerBufferDrawer(OnlineMapsControlBase control)
    {
        this.control = control;
        control.OnDrawMarkers += Draw;
    }

    public override void Dispose()
    {
        control.OnDrawMarkers -= Draw;
        control = null;
        OnSortMarker = null;
    }

    /// <summary>
    /// Method which draws markers into the buffer.
    /// </summary>
    private void Draw()
    {
        if (OnlineMapsMarkerManager.instance == null) return;

        // Used to turn front-buffer pixel offsets into fractional tiles, for example a 128 px
        // offset with 256 px tiles gives 0.5 tile.
        float bufferRealSize = OnlineMapsUtils.tileSize;
        OnlineMapsVector2i bufferPosition = map.buffer.bufferPosition;
        OnlineMapsVector2i frontBufferPosition = map.buffer.frontBufferPosition;
        int bufferZoom = map.buffer.renderState.zoom;

        // Calculate visible area in coordinates
        double tsx, tsy, tex, tey;
        // The top-left corner is the buffer tile origin plus the front-buffer offset; the next
        // call finds the bottom-right corner from renderState.width and map.height.
        map.projection.TileToCoordinates(bufferPosition.x + frontBufferPosition.x / bufferRealSize, bufferPosition.y + frontBufferPosition.y / bufferRealSize, bufferZoom, out tsx, out tsy);
        map.projection.TileToCoordinates(bufferPosition.x + (frontBufferPosition.x + map.buffer.renderState.width) / bufferRealSize, bufferPosition.y + (frontBufferPosition.y + map.height) / bufferRealSize, bufferZoom, out tex, out tey);

        // When the view crosses the antimeridian the end longitude is smaller, for example tsx 170
        // and tex -170; adding 360 makes tex 190, so the range increases again.
        if (tex < tsx) tex += 360;

        IEnumerable<OnlineMapsMarker> visibleMarkersInRange = OnlineMapsMarkerManager.instance.Where(m => m.enabled && m.range.InRange(bufferZoom));
        // MarkerComparer ranks a higher latitude as greater, so by default the northern markers
        // are drawn first and the southern ones later; a custom OnSortMarker replaces this order.
        visibleMarkersInRange =
            OnSortMarker == null ? 
                visibleMarkersInRange.OrderByDescending(m => m, new MarkerComparer()) :
                OnSortMarker(visibleMarkersInRange);

        foreach (OnlineMapsMarker marker in visibleMarkersInRange)
        {
            SetMarkerToBuffer(marker, bufferPosition, bufferZoom, frontBufferPosition, tsx, tsy, tex, tey);
        }
    }

    private void SetMarkerToBuffer(OnlineMapsMarker marker, OnlineMapsVector2i bufferPosition, int bufferZoom, OnlineMapsVector2i frontBufferPosition, double sx, double sy, double ex, double ey)
    {
        double mx, my;
        marker.GetPosition(out mx, out my);
        
        // The number of tiles across the world at this zoom, for example 8 at zoom 3.
        int countTilesInWidth = 1 << bufferZoom;
        
        // In both of these cases, where the buffer spans the world or the world minus two tiles,
        // the culling below is skipped.
        bool world1 = map.buffer.renderState.width == countTilesInWidth * OnlineMapsUtils.tileSize;
        bool world01 = map.buffer.renderState.width + OnlineMapsUtils.tileSize * 2 == countTilesInWidth * OnlineMapsUtils.tileSize;

        // Otherwise a marker is skipped unless its longitude, or that longitude shifted by ±360,
        // lies strictly inside (sx, ex), and its latitude lies strictly between ey and sy.
        if (!world01 && !world1 && 
            (
                !(mx > sx && mx < ex) && 
                !(mx + 360 > sx && mx + 360 < ex) && 
                !(mx - 360 > sx && mx - 360 < ex) ||
                !(my < sy && my > ey)
            )) 
            return;

        // Waits at most about 20 one-millisecond sleeps for the other holder to release the
        // marker, then takes the lock anyway.
        for (int i = 20; marker.locked && i > 0; i--) OnlineMapsUtils.ThreadSleep(1);
        marker.locked = true;

        double tx, ty;
        map.projection.CoordinatesToTile(mx, my, bufferZoom, out tx, out ty);
        tx -= bufferPosition.x;
        ty -= bufferPosition.y;

        // In a world-wide buffer, a marker left of the view's left edge (the center tile minus
        // half the width in tiles) moves one world right; otherwise tx wraps into the 0 to
        // countTilesInWidth range.
        if (world1)
        {
            double cx, cy;
            map.projection.CoordinatesToTile(map.buffer.renderState.longitude, map.buffer.renderState.latitude, bufferZoom, out cx, out cy);
            cx -= map.buffer.renderState.width / OnlineMapsUtils.tileSize / 2;
            if (tx < cx) tx += countTilesInWidth;
        }
        else if (tx < 0) tx += countTilesInWidth;
        else if (tx > countTilesInWidth) tx -= countTilesInWidth;

        float cof = map.buffer.renderState.zoomCoof;
        tx *= OnlineMapsUtils.tileSize;
        ty *= OnlineMapsUtils.tileSize;
        // For example, tx 2.5 tiles times 256 gives 640 px; minus a front offset of 128, divided
        // by cof 1, gives cpx 512.
        int cpx = (int)((tx - frontBufferPosition.x) / cof);
        int cpy = (int)((ty - frontBufferPosition.y) / cof);

        OnlineMapsVector2i aligned = marker.GetAlignedPosition(cpx, cpy);

        Color32[] colors = marker.colors;
        if (colors == null || colors.Length == 0)
        {
            // The lock must be released on this early return as well.
            marker.locked = false;
            return;
        }
        
        int w = marker.width;
        int h = marker.height;
        OnlineMapsBuffer buffer = map.buffer;

        for (int y = 0; y < marker.height; y++)
        {
            if (aligned.y + y < 0 || aligned.y + y >= map.height) continue;
            
            // Marker rows are stored bottom-up, so output row y reads source row h - y - 1.
            int markerY = (h - y - 1) * w;
            
            for (int x = 0; x < marker.width; x++)
            {
                if (aligned.x + x < 0 || aligned.x + x >= map.buffer.renderState.width) continue;

                // An exception for a single pixel is ignored, and the copy goes on with the next
                // pixel.
                try
                {
                    buffer.SetColorToBuffer(colors[markerY + x], aligned, y, x);
                }
                catch
                {
                }
            }
        }

        // The marker is drawn again one buffer width to the left, then one to the right, so a
        // marker near the seam shows on both sides.
        if (world1)
        {
            aligned.x -= (int)(buffer.renderState.width / cof);
            for (int y = 0; y < marker.height; y++)
            {
                if (aligned.y + y < 0 || aligned.y + y >= map.height) continue;
                int markerY = (h - y - 1) * w;
                for (int x = 0; x < marker.width; x++)
                {
                    if (aligned.x + x < 0 || aligned.x + x >= map.buffer.renderState.width) continue;
                    try
                    {
                        buffer.SetColorToBuffer(colors[markerY + x], aligned, y, x);
                    }
                    catch
                    {
                    }
                }
            }

            // Twice the width, because aligned was already moved one width to the left.
            aligned.x += (int) (buffer.renderState.width * 2 / cof);
            for (int y = 0; y < marker.height; y++)
            {
                if (aligned.y + y < 0 || aligned.y + y >= map.height) continue;
                int markerY = (h - y - 1) * w;
                for (int x = 0; x < marker.width; x++)
                {
                    if (aligned.x + x < 0 || aligned.x + x >= map.buffer.renderState.width) continue;
                    try
                    {
                        buffer.SetColorToBuffer(colors[markerY + x], aligned, y, x);
                    }
                    catch
                    {
                    }
                }
            }
        }
        marker.locked = false;
    }

    internal class MarkerComparer : IComparer<OnlineMapsMarkerBase>
    {
        /// <summary>
        /// Returns 1 for a higher m1 latitude, or for equal latitude with m1 further west; returns
        /// 0 for equal latitude otherwise, and -1 in all other cases.
        /// </summary>
        public int Compare(OnlineMapsMarkerBase m1, OnlineMapsMarkerBase m2)
        {
            double m1x, m1y, m2x, m2y;
            m1.GetPosition(out m1x, out m1y);
            m2.GetPosition(out m2x, out m2y);
            if (m1y > m2y) return 1;

            if (Math.Abs(m1y - m2y) < double.Epsilon)
            {
                if (m1x < m2x) return 1;
                return 0;
            }
            return -1;
        }
    }
}
