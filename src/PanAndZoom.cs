using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pans and zooms the map image with mouse or touch. Input is ignored while User.me.tutorial is 0.
/// </summary>
public class PanAndZoom : MonoBehaviour {

    public RectTransform image;
    private float mouseZoomSpeed = 0.5f;
    private float touchZoomSpeed = 0.005f;
    private Vector3 oldMousePos = Vector3.zero;
    private Vector3 mouseDrag = Vector3.zero;

    private float prevTouchDeltaMag;
    private float touchDeltaMag;
    private float deltaMagnitudeDiff;

    private float imageWidth;
    private float mapX;
    private float mapY;

    Touch touchZero;
    Touch touchOne;
    Vector2 touchZeroPrevPos;
    Vector2 touchOnePrevPos;

    // Use this for initialization
    void Start() {
        // User.me may be null this early. The exception is swallowed and the default position
        // kept.
        try{
            if(User.me.tutorial != 0){
                transform.localPosition = new Vector2(30, -56);
            }
        }catch(System.Exception){}
    }

    // Update is called once per frame
    void Update() {
        if(User.me != null && User.me.tutorial == 0){
            return;
        }

        float scroll = Input.GetAxis("Mouse ScrollWheel");

        //if there is mouse scroll
        if (scroll != 0 && detectMapClick.canMove) {

            // Scrolling up gives a positive axis value. After negation zoomMap enlarges the map:
            // 0.1 of scroll adds 0.05 to the scale.
            zoomMap(-scroll, mouseZoomSpeed);

        }

        //start mouse drag
        if(Input.GetMouseButtonDown(0)){
            // A zero position marks a new drag, so the first frame moves nothing.
            oldMousePos = Vector3.zero;
        }

        //pc - mouse
        if(Input.GetMouseButton(0) && Input.touchCount == 0 && detectMapClick.canMove){
            // Skipped while touching, since touches can also drive mouse button 0 and would move
            // the map twice.
            moveMap(OnMouseDrag());
        }
            
        //mobile - touch
        if (Input.touchCount > 0 && detectMapClick.canMove)
        {
            //vector2 because we don't need to move on z
            moveMap(Input.GetTouch(0).deltaPosition);
        }

        //zoom cu touch
        // If there are two touches on the device...
        if(Input.touchCount == 2 && detectMapClick.canMove)
        {
            // Store both touches.
            touchZero = Input.GetTouch(0);
            touchOne = Input.GetTouch(1);

            // Find the position in the previous frame of each touch.
            touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
            touchOnePrevPos = touchOne.position - touchOne.deltaPosition;

            // Find the magnitude of the vector (the distance) between the touches in each frame.
            prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
            touchDeltaMag = (touchZero.position - touchOne.position).magnitude;

            // Find the difference in the distances between each frame.
            deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;

            //zoomeaza harta
            zoomMap(deltaMagnitudeDiff, touchZoomSpeed);

        }//end check two fingers

    }


    //find mouse movement
    Vector3 OnMouseDrag()
    {
        // A mouse position of exactly zero is also treated as the start of a drag.
        if (oldMousePos == Vector3.zero)
        {
            oldMousePos = Input.mousePosition;
            mouseDrag = Vector3.zero;
        }
        else
        {
            mouseDrag = Input.mousePosition - oldMousePos;
            oldMousePos = Input.mousePosition;
        }
        return mouseDrag;
    }


    //move the map from a delta movement
    void moveMap(Vector2 move){

        mapX = image.anchoredPosition.x + move.x;
        mapY = image.anchoredPosition.y + move.y;

        //check if maximum right-up
        mapX = Mathf.Min(mapX, 2048 * (image.localScale.x - 0.7f) + 50);
        // Limits grow with the scale. At 0.7 they are ±50 on x and ±150 on y; at 1.4 they are
        // 1483.6 on x and 1025.7 on y.
        mapY = Mathf.Min(mapY, (417 * 3) * (image.localScale.y - 0.7f) + 150);

        //check if maximum left-down
        if (mapX < -2048 * (image.localScale.x - 0.7f) - 50)
        {
            mapX = -2048 * (image.localScale.x - 0.7f) - 50;
        }
        if (mapY < -(417 * 3) * (image.localScale.y - 0.7f) - 150)
        {
            mapY = -(417 * 3) * (image.localScale.y - 0.7f) - 150;
        }
        image.anchoredPosition = new Vector2(mapX, mapY);
    }


    //zoom the map from a quantity value
    void zoomMap(float value, float zoomSpeed){
        imageWidth = image.localScale.x;

        // Example: fingers spreading by 100 px give -100 * 0.005, which adds 0.5 to the scale
        // before the 0.7–1.4 clamp.
        imageWidth -= value * zoomSpeed;

        //minimum value
        imageWidth = Mathf.Max(imageWidth, 0.7f);

        //maximum value
        if (imageWidth > 1.4f)
        {
            imageWidth = 1.4f;
        }
        
        image.localScale = new Vector2(imageWidth, imageWidth);
    }
}
