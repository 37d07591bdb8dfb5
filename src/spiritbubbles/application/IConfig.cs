namespace alsanor.spiritbubbles.application
{
	/// <summary>
	/// Marks a config that ConfigService serves; its entry in the config file is named after the
	/// class.
	/// </summary>
	public interface IConfig
	{
	}
}
