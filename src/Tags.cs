/// <summary>
/// Tag names of the gameplay objects; the engines tag their objects with these and the colliders
/// compare against them.
/// </summary>
public static class Tags
{
	public const string BUBBLE = "Bubble";
	public const string BUBBLE_PRE_COLLISION_TRIGGER = "BubblePreCollisionTrigger";
	public const string SENSOR = "Sensor";
	public const string OBJECTIVE_COLLECTIBLE = "ObjectiveCollectible";
	public const string OBJECTIVE_BALLOON = "ObjectiveBalloon";
	public const string SPIKE = "Spike";
	public const string BOUNCER = "Bouncer";
	public const string CAULDRON = "Cauldron";
	public const string LIFTING_BALLOON = "LiftingBalloon";
	public const string FLAMMABLE = "Flammable";
	public const string DELIMITER = "Delimiter";
	public const string MINE_CART = "MineCart";
	public const string MINE_CART_WAYPOINT = "MineCartWaypoint";
	public const string GAMEPLAY_STORY_ELEMENT = "GameplayStoryElement";
}
