/*
 * A subclass of the start-level dialog that adds no behaviour of its own.
 */
namespace alsanor.spiritbubbles.city
{
    public class CityStartLevelDialogNoTiersRoot : CityStartLevelDialogRoot
    {

    }
}
