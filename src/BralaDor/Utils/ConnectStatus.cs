/*
 * Connection progress is none, connecting or connected.
 */
namespace BralaDor.Utils
{
	public enum ConnectStatus
	{
		None,
		Connecting,
		Connected
	}
}
