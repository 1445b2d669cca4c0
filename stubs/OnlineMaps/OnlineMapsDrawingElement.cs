// Stand-in for the Online Maps kit's drawing elements (lines) and their manager: held in memory, nothing drawn.
using System.Collections.Generic;
using UnityEngine;

public class OnlineMapsDrawingElement
{
}

public class OnlineMapsDrawingLine : OnlineMapsDrawingElement
{
    public List<Vector2> points;
    public Color color;
    public float width;

    public OnlineMapsDrawingLine(IEnumerable<Vector2> points, Color color, float width)
    {
        this.points = new List<Vector2>(points);
        this.color = color;
        this.width = width;
    }
}

public class OnlineMapsDrawingElementManager : OnlineMapsInteractiveElementManager<OnlineMapsDrawingElementManager, OnlineMapsDrawingElement>
{
}
