/*
 * Hands the scene name, duration and colour set in the inspector to Transition.LoadLevel when
 * PerformTransition is called.
 */
using UnityEngine;

namespace Ricimi
{
    public class SceneTransition : MonoBehaviour
    {
        public string scene = "<Insert scene name>";
        public float duration = 1.0f;
        public Color color = Color.black;

        public void PerformTransition()
        {
            Transition.LoadLevel(scene, duration, color);
        }
    }
}
