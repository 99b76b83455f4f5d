/*
 * Turns a horizontal ScrollRect into a paged carousel, with one page per content child. When a
 * drag ends, the view eases to the neighbouring page or back to the nearest one. It keeps an
 * optional PageView's dots in step and reports the centred page through onCenter. Each snap
 * cancels any running easing before it starts the next.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using strange.extensions.mediation.impl;

[RequireComponent(typeof(ScrollRect))]
public class ScrollView : MonoBehaviour, IEndDragHandler
{
	/// <summary>
	/// Starts as an empty lambda, so Callback can invoke it without a null check; SetCallback adds
	/// listeners on top.
	/// </summary>
	private Action<int> onCenter = (index) => { };
	private ScrollRect scrollRect;
	[SerializeField]
	private float threshold;
	[SerializeField]
	private float duration;
	[SerializeField]
	private AnimationCurve curve = AnimationCurve.EaseInOut(0f, 0f, 1f, 1f);
	[SerializeField]
	private GameObject itemPrefab;
	[SerializeField] 
	private PageView pageView;

	private int index;

	public void AddItem(GameObject item) {
		item.transform.SetParent(scrollRect.content, false);

		// Read after parenting, so the count includes the new item and index points at it; the dot
		// is selected but the view does not scroll.
		int count = GetCount();
		index = count - 1;
		AddPage();
		SelectPage(index);
	}

	/// <summary>
	/// Removes the page under the current position, then drops a dot and moves one page left;
	/// Unity's Destroy is deferred, so these steps still count the removed child.
	/// </summary>
	public void RemoveItem() {
		int index = GetIndex();
		Transform target = scrollRect.content.GetChild(index);
		GameObject item = target.gameObject;
		Destroy(item);

		RemovePage();
		Left();
	}

	public void SetCallback(Action<int> callback) {
		onCenter += callback;
	}

	private void Awake() {
		scrollRect = GetComponent<ScrollRect>();

		int count = GetCount();
		AddPageRange(count);
		
		Center();
	}

	private void AddPage() {
		if (pageView != null) {
			pageView.AddPage();
		}
	}

	private void AddPageRange(int count) {
		for (int i = 0; i < count; i++) {
			AddPage();
		}
	}

	private void RemovePage() {
		if (pageView != null) {
			index = GetIndex();
			pageView.RemovePage(index);
		}
	}

	private void RemovePageRange(int count) {
		for (int i = 0; i < count; i++) {
			RemovePage();
		}
	}

	private void SelectPage(int index) {
		if (pageView != null) {
			pageView.SelectPage(index);
		}
	}

	/// <summary>
	/// A horizontal delta past threshold flips one page, with negative x going right; a slower
	/// release snaps back to the nearest page.
	/// </summary>
	public void OnEndDrag(PointerEventData eventData) {
		float direction = eventData.delta.x;
		float strength = Mathf.Abs(direction);

		if (strength > threshold) {
			if (direction < 0)
				Right();

			if (direction > 0)
				Left();
		} 
		else 
		{
			Center(); 
		}
	}

	private int GetCount() {
		return scrollRect.content.childCount;
	}

	/// <summary>
	/// Rounds to the nearest page: with 5 children the step is 0.25, so position 0.6 gives 2.4 and
	/// page 2.
	/// </summary>
	private int GetIndex() {
		float step = GetStep();
		float position = GetPosition();
		return Mathf.RoundToInt(position / step);
	}

	private float GetStep() {
		int count = GetCount();
		// A single page counts as one step, so page 0 stays at position 0.
		return 1f / Mathf.Max(1, count - 1);
	}

	private float GetPosition() {
		return scrollRect.horizontalNormalizedPosition;
	}

	private void SetPosition(float value) {
		scrollRect.horizontalNormalizedPosition = value;
	}

	/// <summary>
	/// Before the first page the move falls back to re-centring the current one; Right does the
	/// same past the last.
	/// </summary>
	private void Left() {
		index = GetIndex() - 1;

		if (index >= 0) {
			Callback(index);
			SelectPage(index);

			IEnumerator routine = CenterRoutine(index);
			StopAllCoroutines();
			StartCoroutine(routine);
		} 
		else 
		{
			Center();
		}
	}

	private void Right() {
		index = GetIndex() + 1;
		int count = GetCount();

		if (index < count) {
			Callback(index);
			SelectPage(index);

			IEnumerator routine = CenterRoutine(index);
			StopAllCoroutines();
			StartCoroutine(routine);
		} 
		else {
			Center();
		}
	}

	private void Center() {
		index = GetIndex();
		Callback(index);
		SelectPage(index);

		IEnumerator routine = CenterRoutine(index);
		StopAllCoroutines();
		StartCoroutine(routine);
	}

	private void Callback(int index) {
		onCenter(index);
	}

	/// <summary>
	/// Eases from the current position to index times step over duration seconds, sampling curve
	/// once per frame.
	/// </summary>
	public IEnumerator CenterRoutine(int index) {
		float step = GetStep();
		float from = GetPosition();
		float to = index * step;
		float delta = to - from;
		float value = 0f;

		while (value < 1f) {
			value += Time.deltaTime / duration;
			float position = from + (delta * curve.Evaluate(value));
			SetPosition(position);
			yield return null;
		}
	}
}
