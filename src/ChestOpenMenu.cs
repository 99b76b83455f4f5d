/*
 * Dialog that reveals a chest reward card one tap at a time, driven by dialogPhase. In phase 0 a
 * tap opens a chest through the command, shows the card and triggers its animation. In phase 1 a
 * tap closes the menu and moves to phase 2, and a coroutine returns it to 0 after 0.2 s. Card
 * contents are filled when the chest listener reports an open, read from ChestData's last result.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ChestOpenMenu : Menu
{
	#region Debendencies

	[Inject]
	public IChestCommand ChestCommand { get; set; }
	[Inject]
	public IChestListener ChestListener { get; set; }
	[Inject]
	public IMenuCommand MenuCommand { get; set; }
	[Inject]
	public IChestData ChestData { get; set; }
	[Inject]
	public IBoostData BoostData { get; set; }

	#endregion dependencies
	#region Attributes

	private int dialogPhase;

	[SerializeField]
	private Animator anim;

	[Header("Opened Card")]
	[SerializeField]
	private Text cardHeader;
	[SerializeField]
	private Text cardCount;
	[SerializeField]
	private Image cardContentImage;
	[SerializeField]
	private GameObject cardNode;

	#endregion attributes

	#region Properties

	[PostConstruct]
	public void Init()
	{
		// Card texts are set by this handler rather than by ScreenTap, so they show whatever
		// ChestData holds when onOpen fires.
		ChestListener.onOpen += OnCardResolved;
	}

	public override MenuState State
	{
		get { return MenuState.ChestOpenDialog; }
	}

	protected override void OnDisplay()
	{
		// Every showing starts with the card hidden and taps in phase 0.
		cardNode.SetActive(false);
		dialogPhase = 0;
		base.OnDisplay();
	}

	#endregion properties

	#region Methods

	public void ScreenTap()
	{
		if (dialogPhase == 0)
		{
			dialogPhase = 1;
			ChestCommand.Open();
			cardNode.SetActive(true);
			anim.SetTrigger("Open Card");
		}
		else if (dialogPhase == 1)
		{
			// Ignore double click
			dialogPhase = 2;
			// In phase 2 neither branch matches, so taps are ignored until the coroutine resets
			// the phase.
			StartCoroutine(DoubleClickBlocker());
			MenuCommand.Close(State);
		}
	}

	private IEnumerator DoubleClickBlocker()
	{
		yield return new WaitForSeconds(0.2f);
		dialogPhase = 0;
	}

	private void OnCardResolved()
	{
		cardHeader.text = ChestData.LastTitle;
		cardContentImage.sprite = ChestData.LastIcon;
		cardCount.text = ChestData.LastCount.ToString();

		// Currency, level-point and chest rewards keep the plain count; booster types reformat it;
		// the slower booster shows no count; any other type throws.
		switch (ChestData.LastChestType)
		{
			case ChestController.ChestType.CurrencyMoney:
			case ChestController.ChestType.CurrencyVimers:
			case ChestController.ChestType.CurrencyFuel:
			case ChestController.ChestType.LevelPoints:
				break;
			case ChestController.ChestType.BoosterHealth:
			case ChestController.ChestType.BoosterDurability:
			case ChestController.ChestType.BoosterDamage:
				// The mask from BoostData is the format string and the boost value fills its
				// placeholder.
				cardCount.text = string.Format(BoostData.GetMask(ChestData.LastID), BoostData.GetValue(ChestData.LastID));
				break;
			case ChestController.ChestType.BoosterSlower:
				cardCount.text = string.Empty;
				break;
			case ChestController.ChestType.Chest:
				break;
			default:
				throw new System.ArgumentOutOfRangeException();
		}
	}

	#endregion methods
}
