// Stand-in for DOTween: the tweens the scripts start, advanced every frame on scaled time by one
// MonoBehaviour on a kept object. A tween ends on its end value, then calls OnComplete.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public delegate void TweenCallback ();

	public class Tween {
		internal UnityEngine.Object target;
		internal float duration, elapsed;
		internal Action<float> apply;
		internal TweenCallback complete;

		public Tween OnComplete (TweenCallback action) {
			complete = action;
			return this;
		}
	}

	public class TweenRunner : MonoBehaviour {
		static TweenRunner runner;
		List<Tween> tweens = new List<Tween> ();

		internal static Tween Add (UnityEngine.Object target, float duration, Action<float> apply) {
			if (runner == null) {
				GameObject g = new GameObject ("[DOTween]");
				UnityEngine.Object.DontDestroyOnLoad (g);
				runner = g.AddComponent<TweenRunner> ();
			}
			Tween t = new Tween { target = target, duration = duration, apply = apply };
			runner.tweens.Add (t);
			return t;
		}

		// A tween whose target was destroyed ends silently.
		void Update () {
			foreach (Tween t in tweens.ToArray ()) {
				if (t.target == null) {
					tweens.Remove (t);
					continue;
				}
				t.elapsed += Time.deltaTime;
				float k = Math.Min (t.elapsed / t.duration, 1);
				t.apply (k);
				if (k >= 1) {
					tweens.Remove (t);
					t.complete?.Invoke ();
				}
			}
		}
	}

	public static class ShortcutExtensions {
		public static Tween DOMove (this Transform target, Vector3 endValue, float duration) {
			Vector3 from = target.position;
			return TweenRunner.Add (target, duration, k => target.position = Vector3.Lerp (from, endValue, k));
		}

		public static Tween DOColor (this SpriteRenderer target, Color endValue, float duration) {
			Color from = target.color;
			return TweenRunner.Add (target, duration, k => target.color = new Color (from.r + (endValue.r - from.r) * k,
				from.g + (endValue.g - from.g) * k, from.b + (endValue.b - from.b) * k, from.a + (endValue.a - from.a) * k));
		}

		// Swings around the start scale, dying out, and ends on it.
		public static Tween DOPunchScale (this Transform target, Vector3 punch, float duration, int vibrato, float elasticity) {
			Vector3 from = target.localScale;
			return TweenRunner.Add (target, duration, k => target.localScale = from + punch * ((1 - k) * (float)Math.Sin (k * vibrato * Math.PI)));
		}

		// Jumps to random offsets within strength, and ends where it began.
		public static Tween DOShakePosition (this Transform target, float duration, float strength, int vibrato, float randomness, bool snapping, bool fadeOut) {
			Vector3 from = target.localPosition;
			return TweenRunner.Add (target, duration, k => target.localPosition = k < 1
				? from + new Vector3 (UnityEngine.Random.Range (-strength, strength), UnityEngine.Random.Range (-strength, strength), 0) : from);
		}
	}
}
