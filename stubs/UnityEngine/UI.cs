// Stand-in for UnityEngine.UI, UnityEngine.EventSystems and UnityEngine.Events: the widgets'
// state and events, with no drawing.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events {

	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public abstract class UnityEventBase {
		internal List<Delegate> listeners = new List<Delegate>();

		public void RemoveAllListeners() { listeners.Clear(); }

		/// <summary>A copy whose listeners are passed through remap, for Instantiate.</summary>
		internal UnityEventBase CopyFor(Func<object, object> remap) {
			UnityEventBase copy = (UnityEventBase)MemberwiseClone();
			copy.listeners = listeners.ConvertAll(d => (Delegate)remap(d));
			return copy;
		}
	}

	public class UnityEvent : UnityEventBase {
		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void Invoke() { foreach (UnityAction a in listeners.ToArray()) a(); }
	}

	public class UnityEvent<T0> : UnityEventBase {
		public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
		public void RemoveListener(UnityAction<T0> call) { listeners.Remove(call); }
		public void Invoke(T0 arg0) { foreach (UnityAction<T0> a in listeners.ToArray()) a(arg0); }
	}
}

namespace UnityEngine.EventSystems {

	public class UIBehaviour : MonoBehaviour { }

	public class PointerEventData {
		public int pointerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 delta { get; set; }
	}

	public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
	public interface IDragHandler { void OnDrag(PointerEventData eventData); }
	public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
}

namespace UnityEngine.UI {

	public class Graphic : UIBehaviour {
		public Color color = Color.white;
		public RectTransform rectTransform { get { return (RectTransform)transform; } }

		/// <summary>Sets the alpha at once: there is no drawing to fade.</summary>
		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { color.a = alpha; }
	}

	public class Text : Graphic {
		public string text = "";
	}

	public class Image : Graphic {
		public Sprite sprite;
	}

	public class Selectable : UIBehaviour {
		public bool interactable = true;
	}

	public class Button : Selectable {
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class ToggleGroup : UIBehaviour { }

	public class Toggle : Selectable {
		public class ToggleEvent : UnityEvent<bool> { }
		public ToggleEvent onValueChanged = new ToggleEvent();
		public ToggleGroup group;
		bool on;

		/// <summary>Turning on switches the group's other toggles off; each change is raised.</summary>
		public bool isOn {
			get { return on; }
			set {
				if (on == value) return;
				on = value;
				if (value && group != null)
					foreach (Toggle other in FindObjectsOfType(typeof(Toggle)))
						if (other != this && other.group == group) other.isOn = false;
				onValueChanged.Invoke(value);
			}
		}
	}

	public class InputField : Selectable {
		public string text = "";
	}

	public class Slider : Selectable {
		public class SliderEvent : UnityEvent<float> { }
		public SliderEvent onValueChanged = new SliderEvent();
		float current;

		public float value {
			get { return current; }
			set {
				// Always clamps to 0 to 1, where Unity clamps to the slider's minValue and
				// maxValue, which default to these, and rounds when wholeNumbers is set.
				value = Mathf.Clamp(value, 0, 1);
				if (current == value) return;
				current = value;
				onValueChanged.Invoke(value);
			}
		}
	}

	/// <summary>Dragging moves the content along x by the drag's delta.</summary>
	public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler {
		public RectTransform content;

		public virtual void OnBeginDrag(PointerEventData eventData) { }
		/// <summary>
		/// Follows the raw delta with no bounds, elasticity, inertia or vertical movement, all of
		/// which Unity's ScrollRect can apply.
		/// </summary>
		public virtual void OnDrag(PointerEventData eventData) { content.anchoredPosition += new Vector2(eventData.delta.x, 0); }
		public virtual void OnEndDrag(PointerEventData eventData) { }
	}

	public class GridLayoutGroup : UIBehaviour {
		public enum Constraint { Flexible, FixedColumnCount, FixedRowCount }
		public Constraint constraint;
		public int constraintCount;
		public Vector2 cellSize;
	}
}
