/*
 * Read-only access to a city's ResourceCollection.
 */
namespace alsanor.spiritbubbles.application
{
    public interface ICityProgressReadonly
    {
        ResourceCollection GetResources();
    }
}
