// Small replacement for DOTween (DG.Tweening): tweens and sequences that a hidden behaviour
// advances every frame with the engine's time, changing the values for real and calling
// OnComplete once the last loop ends.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening {

	/// <summary>
	/// Only eight of DOTween's eases exist in this stub; the library's Ease enum has many more,
	/// such as OutQuad and OutBounce.
	/// </summary>
	public enum Ease { Linear, InSine, InCirc, OutCirc, InOutCubic, OutCubic, InOutQuart, InOutExpo }

	public enum LoopType { Restart, Yoyo }

	public enum RotateMode { Fast, WorldAxisAdd }

	public delegate void TweenCallback();

	public delegate void DOSetter<T>(T pNewValue);

	public abstract class Tween {
		internal object target;
		internal float duration, delay, position;
		internal int loops = 1;
		internal LoopType loopType;
		internal Ease? ease;
		internal TweenCallback onComplete;
		internal bool active = true;

		protected Tween() { DOTween.Add(this); }

		/// <summary>Moves the tween to a time since it began, completing it past its last loop.</summary>
		internal void Goto(float to) {
			position = to;
			float run = to - delay;
			if (run < 0) return;
			if (loops >= 0 && run >= duration * loops) {
				Render(Math.Max(loops, 1) - 1, duration);
				active = false;
				if (onComplete != null) onComplete();
				return;
			}
			int loop = duration > 0 ? (int)(run / duration) : 0;
			Render(loop, run - loop * duration);
		}

		internal abstract void Render(int loop, float inLoop);

		internal virtual bool TargetGone() { return target is UnityEngine.Object o && o == null; }

		internal float Eased(int loop, float inLoop) {
			float t = duration > 0 ? Mathf.Clamp(inLoop / duration, 0, 1) : 1;
			if (loopType == LoopType.Yoyo && loop % 2 == 1) t = 1 - t;
			switch (ease) {
			case Ease.Linear: return t;
			case Ease.InSine: return 1 - (float)Math.Cos(t * Math.PI / 2);
			case Ease.InCirc: return 1 - (float)Math.Sqrt(1 - t * t);
			case Ease.OutCirc: return (float)Math.Sqrt(1 - (t - 1) * (t - 1));
			case Ease.InOutCubic: return t < 0.5f ? 4 * t * t * t : 1 - (float)Math.Pow(-2 * t + 2, 3) / 2;
			case Ease.OutCubic: return 1 - (float)Math.Pow(1 - t, 3);
			case Ease.InOutQuart: return t < 0.5f ? 8 * t * t * t * t : 1 - (float)Math.Pow(-2 * t + 2, 4) / 2;
			case Ease.InOutExpo:
				if (t <= 0 || t >= 1) return t;
				return t < 0.5f ? (float)Math.Pow(2, 20 * t - 10) / 2 : (2 - (float)Math.Pow(2, -20 * t + 10)) / 2;
			default: return 1 - (1 - t) * (1 - t);
			}
		}
	}

	/// <summary>Takes its start values when it begins to play, then applies the eased progress.</summary>
	public class Tweener : Tween {
		Func<Action<float>> begin;
		Action<float> apply;

		internal Tweener(object target, float duration, Func<Action<float>> begin) {
			this.target = target;
			this.duration = duration;
			this.begin = begin;
		}

		internal override void Render(int loop, float inLoop) {
			if (apply == null) apply = begin();
			apply(Eased(loop, inLoop));
		}
	}

	public class Sequence : Tween {
		class Item {
			internal float start;
			internal Tween tween;
			internal TweenCallback callback;
			internal bool fired;
		}

		List<Item> items = new List<Item>();
		int currentLoop;

		public Sequence Append(Tween t) {
			DOTween.Remove(t);
			items.Add(new Item { start = duration, tween = t });
			duration += t.delay + t.duration * Math.Max(t.loops, 1);
			return this;
		}

		public Sequence AppendCallback(TweenCallback callback) {
			items.Add(new Item { start = duration, callback = callback });
			return this;
		}

		public Sequence AppendInterval(float interval) {
			duration += interval;
			return this;
		}

		internal override void Render(int loop, float inLoop) {
			if (loop != currentLoop) {
				currentLoop = loop;
				foreach (Item i in items) {
					i.fired = false;
					if (i.tween != null) i.tween.active = true;
				}
			}
			foreach (Item i in items) {
				if (inLoop < i.start) break;
				if (i.fired) continue;
				if (i.tween != null) {
					i.tween.Goto(inLoop - i.start);
					i.fired = !i.tween.active;
				} else {
					i.fired = true;
					i.callback();
				}
			}
		}

		internal override bool TargetGone() { return items.Exists(i => i.tween != null && i.tween.TargetGone()); }
	}

	public static class DOTween {
		static List<Tween> tweens = new List<Tween>();
		static DOTweenComponent driver;

		/// <summary>The hidden behaviour that advances the tweens each frame, made again after a fresh start of the engine.</summary>
		class DOTweenComponent : MonoBehaviour {
			void Update() { DOTween.Update(Time.deltaTime); }
		}

		internal static void Add(Tween t) {
			if (driver == null) {
				tweens.Clear();
				GameObject g = new GameObject("[DOTween]");
				UnityEngine.Object.DontDestroyOnLoad(g);
				driver = g.AddComponent<DOTweenComponent>();
			}
			tweens.Add(t);
		}

		internal static void Remove(Tween t) { tweens.Remove(t); }

		static void Update(float dt) {
			foreach (Tween t in tweens.ToArray()) {
				if (!t.active) continue;
				if (t.TargetGone()) t.active = false;
				else t.Goto(t.position + dt);
			}
			tweens.RemoveAll(t => !t.active);
		}

		internal static void Kill(object target) {
			foreach (Tween t in tweens) if (t.target == target) t.active = false;
		}

		public static Sequence Sequence() { return new Sequence(); }

		public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration) {
			return new Tweener(null, duration, () => t => setter(startValue + (endValue - startValue) * t));
		}
	}

	public static class TweenSettingsExtensions {
		public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
		public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops; return t; }
		public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loops = loops; t.loopType = loopType; return t; }
		public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
	}

	public static class ShortcutExtensions {
		static Tweener Vector(Transform target, float duration, Func<Vector3> get, Action<Vector3> set, Func<Vector3, Vector3> end) {
			return new Tweener(target, duration, () => {
				Vector3 from = get(), to = end(from);
				return t => set(from + (to - from) * t);
			});
		}

		/// <summary>
		/// The snapping argument is ignored here, while DOTween rounds every tweened value to whole
		/// numbers when it is true.
		/// </summary>
		public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping) {
			return Vector(target, duration, () => target.position, v => target.position = v, from => endValue);
		}

		/// <summary>
		/// As with DOMove, snapping is ignored here rather than rounding the values to whole
		/// numbers as DOTween does.
		/// </summary>
		public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping) {
			return Vector(target, duration, () => target.localPosition, v => target.localPosition = v, from => endValue);
		}

		public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration) {
			return Vector(target, duration, () => target.localPosition, v => target.localPosition = v, from => new Vector3(endValue, from.y, from.z));
		}

		public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration) {
			return Vector(target, duration, () => target.localPosition, v => target.localPosition = v, from => new Vector3(from.x, endValue, from.z));
		}

		/// <summary>Fast turns the shortest way to the angles; WorldAxisAdd adds them around the world axes.</summary>
		public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode) {
			return new Tweener(target, duration, () => {
				Quaternion from = target.rotation, to = Quaternion.Euler(endValue);
				if (mode == RotateMode.WorldAxisAdd) return t => target.rotation = Quaternion.Euler(endValue * t) * from;
				return t => target.rotation = Quaternion.Slerp(from, to, t);
			});
		}

		/// <summary>A shake of the given size that dies down and ends where it began.</summary>
		static Tweener Punch(Transform target, float duration, Func<Vector3> get, Action<Vector3> set, Vector3 punch) {
			return new Tweener(target, duration, () => {
				Vector3 from = get();
				return t => set(from + punch * ((float)Math.Sin(t * Math.PI * 10) * (1 - t)));
			}).SetEase(Ease.Linear);
		}

		/// <summary>
		/// DOTween's punch shortcuts also take vibrato and elasticity; this stub always gives the
		/// fixed shake of Punch, five sine swings fading linearly.
		/// </summary>
		public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration) {
			return Punch(target, duration, () => target.localScale, v => target.localScale = v, punch);
		}

		public static Tweener DOPunchPosition(this Transform target, Vector3 punch, float duration) {
			return Punch(target, duration, () => target.localPosition, v => target.localPosition = v, punch);
		}

		public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration) {
			return new Tweener(target, duration, () => {
				Vector2 from = target.sizeDelta;
				return t => target.sizeDelta = from + (endValue - from) * t;
			});
		}

		static Tweener Colour(object target, float duration, Func<Color> get, Action<Color> set, Func<Color, Color> end) {
			return new Tweener(target, duration, () => {
				Color from = get(), to = end(from);
				return t => set(Color.Lerp(from, to, t));
			});
		}

		public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration) {
			return Colour(target, duration, () => target.color, c => target.color = c, from => endValue);
		}

		public static Tweener DOColor(this Graphic target, Color endValue, float duration) {
			return Colour(target, duration, () => target.color, c => target.color = c, from => endValue);
		}

		public static Tweener DOFade(this Material target, float endValue, float duration) {
			return Colour(target, duration, () => target.color, c => target.color = c, from => new Color(from.r, from.g, from.b, endValue));
		}

		/// <summary>Stops the target's tweens without completing them.</summary>
		public static void DOKill(this Component target) { DOTween.Kill(target); }
	}
}
