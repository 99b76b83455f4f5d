using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Row of Image dots, one per page. Only the dot at Page shows the enable sprite.
/// </summary>
public class UIPageIndicator : MonoBehaviour {
	[SerializeField]
	private Sprite enable;
	[SerializeField]
	private Sprite disable;

	private int page;
	private System.Collections.Generic.List<Image> pages = new System.Collections.Generic.List<Image>();

	public int Page {
		get {
			return page;
		}

		set {
			// A value outside 0..Count-1 leaves every dot disabled.
			for (int i = pages.Count, j = 0; j < i; j++) {
				Image image = pages[j] as Image;
				image.sprite = j != value ? disable : enable;
			}

			page = value;
		}
	}

	public int Count {
		get {
			return pages.Count;
		}

		set {
			int count = value - pages.Count;

			// A positive difference appends that many new dots.
			if (count > 0) {
				for (int i = 0; i < count; i++) {
					// Names are zero-padded, for example Page[03].
					string name = string.Format("Page[{0:00}]", pages.Count + i);
					GameObject gameObject = new GameObject(name, typeof(Image));
					gameObject.transform.SetParent(transform, false);
					Image image = gameObject.GetComponent<Image>();
					pages.Add(image);
				}
			} 
			else {
				// Dots go from the end, so each index is still in the shrinking list.
				for (int i = 0; i < Mathf.Abs(count); i++) {
					Image image = pages[pages.Count - 1] as Image;
					Destroy(image.gameObject);
					pages.RemoveAt(pages.Count - 1);
				}
			}
		}
	}
}

/// <summary>
/// The page dots that ScrollView drives one page at a time. The dots look alike, so removing a
/// page drops one dot and marks the selected page again.
/// </summary>
public class PageView : UIPageIndicator {
	public void AddPage() {
		Count = Count + 1;
	}

	public void RemovePage(int index) {
		Count = Count - 1;
		Page = Page;
	}

	public void SelectPage(int index) {
		Page = index;
	}
}
