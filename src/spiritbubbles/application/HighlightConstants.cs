/*
 * Scale factors that highlight commands use to enlarge level node and building highlights.
 */
namespace alsanor.spiritbubbles.application {
	
	public class HighlightConstants
	{
		public static float LEVEL_NODE_SCALE = 1.6f;
		public static float BUILDING_SCALE = 1.3f;
	}

}
