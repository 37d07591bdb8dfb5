/// <summary>
/// PurchaseSuccessfulRoot, ShopLivesRoot and TrySpendingLifeCommand import this namespace. The audio
/// types live in alsanor.spiritbubbles, PlaySoundCommand in alsanor.spiritbubbles.application, so it
/// holds nothing.
/// </summary>
namespace alsanor.spiritbubbles.audio
{
}
