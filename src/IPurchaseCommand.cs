/// <summary>
/// Starts a purchase by ID, or calls a parameterless Restore.
/// </summary>
public interface IPurchaseCommand
{
    void Purchase(string purchaseID);
    void Restore();
}
