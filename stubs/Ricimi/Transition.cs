// Stand-in for the Ricimi UI kit's Transition: loads the scene through the engine at once (no fade drawn).
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Ricimi
{
	public static class Transition
	{
		public static void LoadLevel(string scene, float duration, Color color) { SceneManager.LoadScene(scene); }
	}
}
