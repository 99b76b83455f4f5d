/*
 * Lets the player spend upgrade points on health, armor and damage and shows the result. Buttons
 * forward to the upgrade command, and upgrade listener events drive the redraws. Points, save and
 * clear events redraw every row instantly, while per-stat level events update that row's texts and
 * animate its slider with a coroutine. Instant redraws stop running coroutines first, so a pending
 * animation cannot overwrite the value just set, and a toggle shows either the upgrade or the buy
 * container.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class UpgradeMenu : Menu {

	[SerializeField]
	private float delay;
	[SerializeField]
	private float duration;

	[SerializeField]
	[Header("Health")]
	private Text pointsHealth;
	[SerializeField]
	private Text playerHealth;
	[SerializeField]
	private Text healthValue;
	[SerializeField]
	private Slider healthPoints;

	[SerializeField]
	[Header("Armor")]
	private Text pointsArmor;
	[SerializeField]
	private Text playerArmor;
	[SerializeField]
	private Text armorValue;
	[SerializeField]
	private Slider armorPoints;

	[SerializeField]
	[Header("Damage")]
	private Text pointsDamage;
	[SerializeField]
	private Text playerDamage;
	[SerializeField]
	private Text damageValue;
	[SerializeField]
	private Slider damagePoints;

	[SerializeField]
	[Header("Control")]
	private GameObject upgradeContainer;
	[SerializeField]
	private GameObject buyContainer;

	#region Dependencies

	[Inject]
	public IPlayerData PlayerData { get; set; }

	[Inject]
	public IUpgradeData UpgradeData { get; set; }

	[Inject]
	public IUpgradeCommand UpgradeCommand { get; set; }

	[Inject]
	public IPlayerListener PlayerListener { get; set; }

	[Inject]
	public IUpgradeListener UpgradeListener { get; set; }

	public override MenuState State { get { return MenuState.Upgrade; } }

	#endregion

	#region Dispatcher

	public void DisplayPurchase() {
		DisplayAdditive (MenuState.Purchase);
	}

	public void DisplayUpgradeHelp() {
		DisplayAdditive (MenuState.UpgradeHelp);
	}

	public void CloseUpgrage() {
		Close (MenuState.Upgrade);
	}

	public void AddHealthPoint() {
		UpgradeCommand.AddHealthPoint ();
	}

	public void AddArmorPoint() {
		UpgradeCommand.AddArmorPoint ();
	}

	public void AddDamagePoint() {
		UpgradeCommand.AddDamagePoint ();
	}

	/// <summary>
	/// Closes this menu first, then asks the command to commit the spent points.
	/// </summary>
	public void SavePoints() {
		CloseUpgrage ();
		UpgradeCommand.SavePoints ();
	}

	public void ClearPoints() {
		UpgradeCommand.ClearPoints ();
	}

	#endregion

	#region Life Cycle

	[PostConstruct]
	public void PostConstruct() {
		Load ();
		Listen ();
	}

	#endregion

	#region Management

	private void Load() {
		DisplayHealth ();
		DisplayArmor ();
		DisplayDamage ();
		DisplayControl ();
	}

	#endregion

	#region Messages

	/// <summary>
	/// Points, save and clear events share one full redraw; each of the three level events touches
	/// only its own stat.
	/// </summary>
	private void Listen() {
		UpgradeListener.onPoints += OnPointsChange;
		UpgradeListener.onSave += OnSavePoints;
		UpgradeListener.onClear += OnClearPoints;

		UpgradeListener.onHealthLevel += OnHealthLevelChange;
		UpgradeListener.onArmorLevel += OnArmorLevelChange;
		UpgradeListener.onDamageLevel += OnDamageLevelChange;
	}

	private void OnPointsChange() {
		DisplayHealth ();
		DisplayArmor ();
		DisplayDamage ();
		DisplayControl ();
	}

	private void OnSavePoints() {
		DisplayHealth ();
		DisplayArmor ();
		DisplayDamage ();
		DisplayControl ();
	}

	private void OnClearPoints() {
		DisplayHealth ();
		DisplayArmor ();
		DisplayDamage ();
		DisplayControl ();
	}

	/// <summary>
	/// Unlike DisplayHealth, this leaves the total points text unchanged and animates the slider
	/// instead of setting it; for example, base health 100 plus skill 20 shows "120", and an
	/// upgrade value of 5 shows "+5".
	/// </summary>
	private void OnHealthLevelChange() {
		var points = UpgradeData.GetHealthPoints ();
		var skill = UpgradeData.GetHealthValue ();
		var step = UpgradeData.GetHealthStep ();
		var value = PlayerData.GetHealth ();
		var upgrade = UpgradeData.GetUpgradeHealthValue ();

		playerHealth.text = string.Format ("{0}", (value + skill));
		healthValue.text = string.Format ("+{0}", upgrade);
		SmoothSlider (healthPoints, points);
	}

	private void OnArmorLevelChange() {
		var points = UpgradeData.GetArmorPoints ();
		var skill = UpgradeData.GetArmorValue ();
		var step = UpgradeData.GetArmorStep ();
		var value = PlayerData.GetArmor ();
		var upgrade = UpgradeData.GetUpgradeArmorValue ();

		playerArmor.text = string.Format ("{0}", (value + skill));
		armorValue.text = string.Format ("+{0}", upgrade);
		SmoothSlider (armorPoints, points);
	}

	private void OnDamageLevelChange() {
		var points = UpgradeData.GetDamagePoints ();
		var skill = UpgradeData.GetDamageValue ();
		var step = UpgradeData.GetDamageStep ();
		var value = PlayerData.GetDamage ();
		var upgrade = UpgradeData.GetUpgradeDamageValue ();

		playerDamage.text = string.Format ("{0}", (value + skill));
		damageValue.text = string.Format ("+{0}", upgrade);
		SmoothSlider (damagePoints, points);
	}

	private void DisplayHealth() {
		var total = UpgradeData.GetPoints ();
		var points = UpgradeData.GetHealthPoints ();
		var skill = UpgradeData.GetHealthValue ();
		var step = UpgradeData.GetHealthStep ();
		var value = PlayerData.GetHealth ();
		var upgrade = UpgradeData.GetUpgradeHealthValue ();

		// Stops every coroutine on this component, not just the health one, so an animation
		// started by a level event is cancelled before the slider is set directly.
		StopAllCoroutines ();

		healthPoints.value = points;
		pointsHealth.text = total.ToString ();
		healthValue.text = string.Format ("+{0}", upgrade);
		playerHealth.text = string.Format ("{0}", (value + skill));
	}

	/// <summary>
	/// Same steps as DisplayHealth for the armor row, reading the armor getters.
	/// </summary>
	private void DisplayArmor() {
		var total = UpgradeData.GetPoints ();
		var points = UpgradeData.GetArmorPoints ();
		var skill = UpgradeData.GetArmorValue ();
		var step = UpgradeData.GetArmorStep ();
		var value = PlayerData.GetArmor ();
		var upgrade = UpgradeData.GetUpgradeArmorValue ();

		StopAllCoroutines ();

		armorPoints.value = points;
		pointsArmor.text = total.ToString ();
		armorValue.text = string.Format ("+{0}", upgrade);
		playerArmor.text = string.Format ("{0}", (value + skill));
	}

	private void DisplayDamage() {
		var total = UpgradeData.GetPoints ();
		var points = UpgradeData.GetDamagePoints ();
		var skill = UpgradeData.GetDamageValue ();
		var step = UpgradeData.GetDamageStep ();
		var value = PlayerData.GetDamage ();
		var upgrade = UpgradeData.GetUpgradeDamageValue ();

		StopAllCoroutines ();

		damagePoints.value = points;
		pointsDamage.text = total.ToString ();
		damageValue.text = string.Format ("+{0}", upgrade);
		playerDamage.text = string.Format ("{0}", (value + skill));
	}

	/// <summary>
	/// Exactly one of the two containers is active: the upgrade controls when CheckPoints returns
	/// true, the buy container otherwise.
	/// </summary>
	private void DisplayControl() {
		var active = UpgradeData.CheckPoints ();

		upgradeContainer.SetActive (active);
		buyContainer.SetActive (!active);
	}

	/// <summary>
	/// Starts a new animation without stopping earlier ones; only the Display methods cancel them.
	/// </summary>
	private void SmoothSlider(Slider slider, float value) {
		IEnumerator routine = SliderRoutine (slider, value);
		StartCoroutine (routine);
	}

	/// <summary>
	/// Waits delay seconds, then reads the slider's current value as the start point, so changes
	/// made during the wait become the origin of the animation.
	/// </summary>
	private IEnumerator SliderRoutine(Slider slider, float value) {
		yield return new WaitForSeconds (delay);

		var from = slider.value;
		var time = 0.0f;

		// time is normalised by duration: with a duration of 0.5 at 60 fps, each frame adds about
		// 0.033, so the loop runs about 30 frames. The last step may pass 1, but Mathf.Lerp clamps
		// its t, so the slider ends exactly on the target.
		while (time < 1) {
			time += Time.deltaTime / duration;
			slider.value = Mathf.Lerp (from, value, time);
			yield return null;
		}
	}

	#endregion
}
