/// <summary>
/// Boolean alert checks for any alert, for the shop and for the garage.
/// </summary>
public interface IAlertData
{
    bool HasAlert();
    bool CheckShopAlert();
    bool CheckGarageAlert();
}
