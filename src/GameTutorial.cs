/*
 * Base for tutorial panels that show only when a subclass condition holds, and that count their
 * displays in PlayerPrefs under a subclass key. Awake loads the count before base setup. Display
 * toggles the content and, when the panel is shown, raises and saves the count before the base
 * display runs. Hide deactivates the content without changing the count.
 */
using UnityEngine;

public abstract class GameTutorial : SubMenu {
	[SerializeField] private GameObject[] contentObjects;

	protected int DisplayCounter { get { return displayCounter; } }

	private int displayCounter;

	protected override void Awake() {
		InitDisplayCounter ();

		base.Awake ();
	}

	public override void Display() {
		foreach (GameObject contentObject in contentObjects) {
			contentObject.SetActive (ShowCondition);
		}

		if (ShowCondition) {
			IncreaseDisplayCounter ();

			base.Display ();
		}
	}

	protected abstract string DisplayCounterPrefsKey { get; }
	protected abstract bool ShowCondition { get; }

	protected void IncreaseDisplayCounter () {
		displayCounter++;
		PlayerPrefs.SetInt (DisplayCounterPrefsKey, displayCounter);
	}

	protected void Hide () {
		foreach (GameObject contentObject in contentObjects) {
			contentObject.SetActive (false);
		}
	}

	private void InitDisplayCounter () {
		if (PlayerPrefs.HasKey (DisplayCounterPrefsKey)) {
			displayCounter = PlayerPrefs.GetInt (DisplayCounterPrefsKey);
		} else {
			// The first run stores 1, so the first Display that shows the panel saves 2.
			displayCounter = 1;
			PlayerPrefs.SetInt (DisplayCounterPrefsKey, displayCounter);
		}
	}
}
