/// <summary>
/// A buyable product: wires its buy button, reports its ID, unlocks.
/// </summary>
public interface IStoreItem
{
    void SetBuyButton();
    string GetProductID();
    void UnlockProduct();
}
