/// <summary>
/// Holds fixed layer-name strings so callers share one spelling instead of repeating literals. Each
/// value matches its field name except IGNORE_RAYCAST, whose value contains a space. The fields are
/// static readonly, so their values are read at run time.
/// </summary>
public static class Layers
{
	public static readonly string DEFAULT = "Default";
	public static readonly string TRANSPARENT_FX = "TransparentFX";
	public static readonly string IGNORE_RAYCAST = "Ignore Raycast";
	public static readonly string WATER = "Water";
	public static readonly string UI = "UI";
	public static readonly string GRID = "Grid";
	public static readonly string BUBBLES_FALLING = "BubblesFalling";
	public static readonly string PROJECTILES = "Projectiles";
	public static readonly string SCREEN_TOP = "ScreenTop";
	public static readonly string BACKGROUND_FALLING = "BackgroundFalling";
	public static readonly string BACKGROUND_CAMERA = "BackgroundCamera";
	public static readonly string INVULNERABLE_PROJECTILES = "InvulnerableProjectiles";
	public static readonly string GRID_IGNORE_PROJECTILES = "GridIgnoreProjectiles";
	public static readonly string ROPES = "Ropes";
	public static readonly string BOUNCERS = "Bouncers";
}
