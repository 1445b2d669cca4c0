/*
 * Holds the value text, level text and progress bar image of one achievement row.
 */
using UnityEngine;
using UnityEngine.UI;

public class eachAchievement : MonoBehaviour
{
    public Text value;
    public Text level;
    public Image progress;
}
