/*
 * Shows a purchase alert after a successful purchase. The onSuccess handler reads the current
 * purchase ID from PurchaseData, fills the icon and title for it, and then opens this menu
 * additively itself; the close button only closes it.
 */
using UnityEngine;
using UnityEngine.UI;
using IOCMenu = UnityEngine.GameObject;

public class PurchaseAlertMenu : Menu
{
    [SerializeField] private Text title;
    [SerializeField] private Image icon;

    [Inject]
    public IPurchaseData PurchaseData { get; set; }

    [Inject]
    public IPurchaseListener PurchaseListener { get; set; }

    #region Menu
    public override MenuState State { get { return MenuState.PurchaseAlert; } }
    #endregion

    public void ClosePurchaseAlert()
    {
        Close(MenuState.PurchaseAlert);
    }

    #region IOC
    [PostConstruct]
    public void PostConstruct()
    {
        Listen();
    }
    #endregion

    #region Listen
    private void Listen()
    {
        PurchaseListener.onSuccess += OnSuccessPurchase;
    }
    #endregion

    #region OnSuccessPurchase
    private void OnSuccessPurchase()
    {
        DisplayInfo();
    }
    #endregion

    #region Display
    /// <summary>
    /// The ID is read when the event fires, so the alert describes whichever purchase PurchaseData
    /// holds then.
    /// </summary>
    private void DisplayInfo()
    {
        string purchaseID = PurchaseData.GetPurchaseID();

        Sprite icon = PurchaseData.GetIcon(purchaseID);
        string title = PurchaseData.GetAlertTitle(purchaseID);

        this.icon.sprite = icon;
        this.title.text = title;

        // The menu shows itself only after its icon and title are set.
        DisplayAdditive(MenuState.PurchaseAlert);
    }
    #endregion
}
