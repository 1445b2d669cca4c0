// Stand-in for the Ricimi UI kit's Utils: fades of a CanvasGroup's alpha as coroutines on the game clock.
using System.Collections;
using UnityEngine;

namespace Ricimi
{
	public static class Utils
	{
		public static IEnumerator FadeIn(CanvasGroup group, float alpha, float duration) { return Fade(group, alpha, duration); }

		public static IEnumerator FadeOut(CanvasGroup group, float alpha, float duration) { return Fade(group, alpha, duration); }

		private static IEnumerator Fade(CanvasGroup group, float alpha, float duration)
		{
			float from = group.alpha, start = Time.time;
			while (Time.time - start < duration)
			{
				group.alpha = Mathf.Lerp(from, alpha, (Time.time - start) / duration);
				yield return null;
			}
			group.alpha = alpha;
		}
	}
}
