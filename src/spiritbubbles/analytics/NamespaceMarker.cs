namespace alsanor.spiritbubbles.analytics
{
	/// <summary>
	/// ApplicationReadyForPaymentsCommand imports this namespace; the tracking types it names live in
	/// alsanor.spiritbubbles.application, where all their other users find them.
	/// </summary>
	internal static class NamespaceMarker
	{
	}
}
