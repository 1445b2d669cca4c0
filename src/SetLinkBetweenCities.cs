using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Each enable clears every marker and drawing on the map, then links two random points with a
/// line.
/// </summary>
public class setLinkBetweenCities : MonoBehaviour {

	// Use this for initialization
	void OnEnable () {
        //remove old markers and drawing elements
        OnlineMapsMarkerManager.RemoveAllItems();
        OnlineMapsDrawingElementManager.RemoveAllItems();

        printCities();
    }
	
	//place two random cities and link them with a line
	void printCities () {
        //setam 2 random orase
        Vector2 from = new Vector2(Random.Range(100, 4000) / 100f, Random.Range(100, 4000) / 100f);
        Vector2 to = new Vector2(Random.Range(100, 4000) / 100f, Random.Range(100, 4000) / 100f);
        //place them on map
        OnlineMapsMarker from_marker = OnlineMapsMarkerManager.CreateItem(from, "Marker 1");
        OnlineMapsMarker to_marker = OnlineMapsMarkerManager.CreateItem(to, "Marker 2");
        
        //add line
        List<Vector2> pointsList = new List<Vector2>();

        pointsList.Add(from);
        pointsList.Add(to);

        // Both lines share the same points. The wider red one is added before the thinner green
        // one.
        OnlineMapsDrawingLine line = new OnlineMapsDrawingLine(pointsList, Color.red, 5);

        OnlineMapsDrawingLine line2 = new OnlineMapsDrawingLine(pointsList, Color.green, 3);

        OnlineMapsDrawingElementManager.AddItem(line);
        OnlineMapsDrawingElementManager.AddItem(line2);
    }
}
