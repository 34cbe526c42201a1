/*
 * A message that carries only its fixed type name and a timestamp.
 */
namespace GalriVia.ClientIPC
{
	public class SettingMessage
	{
		public SettingMessage(long timeStamp)
		{
			this.TimeStamp = timeStamp;
		}

		public string MessageType = "SettingMessage";

		public long TimeStamp;
	}
}
