/*
 * Snaps a horizontal ScrollRect to whole pages, one per content child, after drags and child
 * changes, keeping an optional page indicator and onCenter in step. The index field is the target
 * page: Left, Right and a drag release set it, then restart CenterRoutine, which reports the page
 * and eases to it. Center(int) moves the view at once, but only when an indicator is set.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;
using System.Collections;

public class UIScrollCenter : MonoBehaviour, IEndDragHandler {
	private ScrollRect scroll;
	private int index;

	[SerializeField]
	private bool inertia;

	[SerializeField]
	private float threshold;

	[SerializeField]
	private float duration;

	[SerializeField]
	private AnimationCurve curve;

	[Header("Page Indicator")]
	[SerializeField]
	private UIPageIndicator pageIndicator;

	/// <summary>
	/// Invoked directly by Center and RemoveChild, so it must be assigned before they run.
	/// </summary>
	public Action<int> onCenter;

	/// <summary>
	/// Normalized distance between neighbouring pages; 4 children give 1/3, and one child counts
	/// as one step so page 0 stays at position 0.
	/// </summary>
	private float Step {
		get {
			int count = scroll.content.childCount;
			return 1f / Mathf.Max(1, count - 1);
		}
	}

	/// <summary>
	/// With 4 children the step is 1/3, so position 0.6 gives 1.8 and page 2.
	/// </summary>
	private int Index {
		get {
			float position = scroll.horizontalNormalizedPosition;
			return Mathf.RoundToInt(position / Step);
		}
	}
		
	/// <summary>
	/// The indicator is resized and reset to page 0, while the scroll position stays where it is.
	/// </summary>
	public void AddChild(Transform child) {
		child.SetParent(scroll.content, false);

		if (pageIndicator != null) {
			int count = scroll.content.childCount;
			pageIndicator.Count = count;
			pageIndicator.Page = 0;
		}
	}

	public void RemoveChild(int index) {
		Transform child = scroll.content.GetChild(index);
		// Destroy is deferred, so the child leaves the content first and childCount and Step count
		// only the pages that stay.
		child.SetParent(null);
		Destroy(child.gameObject);

		if (pageIndicator != null) {
			int count = scroll.content.childCount;
			// Focus moves back one page: removing page 2 centres page 1, and removing page 0 stays
			// on 0.
			index = Mathf.Max(0, index - 1);
			pageIndicator.Count = count;
			Center(index);
		}
	}

	/// <summary>
	/// The child stays parented until it is destroyed, so the count is read beforehand and the
	/// indicator gets count - 1.
	/// </summary>
	public void RemoveChild() {
		int index = Index;
		int count = scroll.content.childCount;

		Transform child = scroll.content.GetChild(index);
		Destroy(child.gameObject);

		if (pageIndicator != null) {
			pageIndicator.Count = count - 1;
			pageIndicator.Page = 0;
			scroll.horizontalNormalizedPosition = 0;
			this.index = 0;
			onCenter(0);
		}
	}

	public void OnEndDrag(PointerEventData eventData) {
		float direction = eventData.delta.x;
		float strength = Mathf.Abs(direction);

		if (strength > threshold) {
			if (direction < 0)
				Right();

			if (direction > 0)
				Left();
		} 
		else {
			Center(); 
		}
	}

	private void Awake() {
		scroll = GetComponent<ScrollRect>();

		if (pageIndicator != null) {
			int count = scroll.content.childCount;
			pageIndicator.Count = count;
			pageIndicator.Page = 0;
		}
	}

	public void Center(int index) {
		this.index = index;

		if (pageIndicator != null) {
			pageIndicator.Page = index;
			scroll.horizontalNormalizedPosition = Step * index;
		}

		onCenter(index);
	}

	public void Center(int index, bool force) {
		this.index = index;

		if (pageIndicator != null) {
			pageIndicator.Page = index;

			if (force)
				scroll.horizontalNormalizedPosition = Step * index;
		}

		onCenter(index);
	}		

	public void Left() {
		index--;
		index = Mathf.Max(0, index);

		// The string forms of StopCoroutine and StartCoroutine are paired, so a restart cancels
		// the running easing.
		StopCoroutine("CenterRoutine");
		StartCoroutine("CenterRoutine");
	}

	public void Right() { 
		index++;
		index = Mathf.Min(scroll.content.childCount - 1, index);

		StopCoroutine("CenterRoutine");
		StartCoroutine("CenterRoutine");
	}

	private void Center() { 
		index = Index;
		StopCoroutine("CenterRoutine");
		StartCoroutine("CenterRoutine");
	}

	/// <summary>
	/// Reports the target through Center with force off first, which updates the dot without moving
	/// the view, then eases from wherever the view is.
	/// </summary>
	private IEnumerator CenterRoutine() {
		Center(index, false);

		float step = Step;
		float from = scroll.horizontalNormalizedPosition;
		float to = index * step;
		float delta = to - from;
		float value = 0f;
		while (value < 1f) {
			value += Time.deltaTime / duration;
			float lerp = curve.Evaluate(value);
			float position = from + (delta * lerp);
			scroll.horizontalNormalizedPosition = position;
			yield return null;
		}

		// Once the easing ends, a final write puts the view exactly at index times Step.
		if (pageIndicator != null) {
			pageIndicator.Page = index;
			scroll.horizontalNormalizedPosition = Step * index;
		}
	}
}
