/// <summary>
/// Holds sorting-layer name strings for assigning renderers by name; RopeMeshRenderer puts ropes on
/// GAMEPLAY_ELEMENTS.
/// </summary>
public static class SortingLayers
{
	public static readonly string BACKGROUND = "Background";
	public static readonly string DEFAULT = "Default";
	public static readonly string GAMEPLAY_ELEMENTS = "GameplayElements";
	public static readonly string GAMEPLAY_ELEMENT_ATTACHMENTS = "GameplayElementAttachments";
	public static readonly string GAMEPLAY_ELEMENT_OVERLAYS = "GameplayElementOverlays";
	public static readonly string FOREGROUND = "Foreground";
}
