/*
 * Fuel alert: Refuel closes it and adds the Purchase menu, while Retreat only closes it.
 */
using UnityEngine;
using UnityEngine.UI;

public class FuelAlertMenu : Menu
{
	#region Debendencies

	[Inject]
	public IPlayerCommand PlayerCommand { get; set; }

	#endregion dependencies

	#region Attributes

	#endregion attributes

	#region Properties

	public override MenuState State
	{
		get { return MenuState.FuelAlert; }
	}

	#endregion properties

	#region Methods

	public void Refuel()
	{
		Close(MenuState.FuelAlert);
		DisplayAdditive(MenuState.Purchase);
	}

	public void Retreat()
	{
		Close(MenuState.FuelAlert);
	}

	#endregion methods
}
