/// <summary>
/// 配置文件类型
/// </summary>
public enum ConfigFileType
{
	/// <summary>
	/// Explicit numbers keep each member's value fixed if members are reordered.
	/// </summary>
	WebConfig = 0,
	AppConfig = 1
}
