// ApplicationReadyForPaymentsCommand imports this namespace; it holds nothing.
namespace alsanor.spiritbubbles.analytics { }
