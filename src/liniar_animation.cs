/*
 * Moves this object back and forth between lim1 and lim2 on one axis, horizontal or vertical,
 * while the other coordinate stays fixed at fixedPos.
 */
using UnityEngine;

public class liniar_animation : MonoBehaviour
{
    public float lim1;
    public float lim2;
    public float time;
    public float fixedPos;
    public float temp;
    public bool horizontal;

    /// <summary>
    /// Starts by heading toward lim1. The public temp serves as the start coordinate.
    /// </summary>
    private bool toLim1 = true;

    void Update()
    {
        if (toLim1)
        {
            temp = Mathf.Lerp(temp, lim1, time * Time.deltaTime);
            // Lerp only approaches the limit and never reaches it, so the direction flips within
            // 50 units of it. This works when lim1 is below lim2. For example, with -300 and 300
            // the object turns at -250 and 250.
            if (temp <= lim1 + 50)
            {
                toLim1 = false;
            }
        }
        else
        {
            temp = Mathf.Lerp(temp, lim2, time * Time.deltaTime);
            if (temp >= lim2 - 50)
            {
                toLim1 = true;
            }
        }
        if (horizontal)
        {
            transform.localPosition = new Vector2(temp, fixedPos);
        }
        else
        {
            transform.localPosition = new Vector2(fixedPos, temp);
        }
    }
}
