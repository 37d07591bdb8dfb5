/*
 * Told the product id after a purchase succeeds.
 */
namespace alsanor.spiritbubbles.application
{
    public interface IPaymentServiceListener
    {
        void OnBuyProductWasSuccessful(string productId);
    }
}
