/*
 * Sent with BuildingSelectedSignal: Building or UpgradeButton.
 */
namespace alsanor.spiritbubbles.city
{
    public enum BuildingSelectionType
    {
        Building,
        UpgradeButton
    }
}
