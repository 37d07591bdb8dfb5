/// <summary>
/// CityEngine and FactoryNodeButton import this namespace. The resource types themselves are
/// global (Resource, ResourceCollection), so it holds nothing.
/// </summary>
namespace alsanor.spiritbubbles.all.resources
{
}
