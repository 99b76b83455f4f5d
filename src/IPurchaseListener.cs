/// <summary>
/// Five parameterless purchase events: start, success, fail, restore and init.
/// </summary>
public interface IPurchaseListener
{
    event GameDelegate onStart;
    event GameDelegate onSuccess;
    event GameDelegate onFail;
    event GameDelegate onRestore;
    event GameDelegate onInit;
}
