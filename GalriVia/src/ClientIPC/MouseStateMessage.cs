/*
 * Three mouse state messages, each with a fixed MessageType and a timestamp. One lists pressed
 * buttons as PressedKeyInfo, one carries scroll counts, and one carries a location and a speed as
 * System.Drawing values.
 */
using GalriVia.ClientIPC;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace GalriVia.ClientIPC
{
    public class MouseStatePressKeyMessage
	{
		public string MessageType = "MouseStatePressKeyMessage";

		public List<PressedKeyInfo> PressedKeysList = new List<PressedKeyInfo>();

		public long TimeStamp;

		public MouseStatePressKeyMessage(List<PressedKeyInfo> pressedKeysList, long timeStamp)
		{
			this.PressedKeysList = pressedKeysList;
			this.TimeStamp = timeStamp;
		}
	}

	public class MouseStateScrollMessage
	{
		public string MessageType = "MouseStateScrollMessage";

		/// <summary>
		/// The four-element default is replaced by the constructor argument, whose length is not
		/// checked.
		/// </summary>
		public int[] ScrollCounts = new int[4];

		public long TimeStamp;

		public MouseStateScrollMessage(int[] scrollCounts, long timeStamp)
		{
			this.ScrollCounts = scrollCounts;
			this.TimeStamp = timeStamp;
		}
	}

	public class MouseStateMoveMessage
	{
		public string MessageType = "MouseStateMoveMessage";

		public Point MouseLocation;

		/// <summary>
		/// SizeF holds the speed as two float components.
		/// </summary>
		public SizeF MouseSpeed;

		public long TimeStamp;

		public MouseStateMoveMessage(Point mouseLocation, SizeF mouseSpeed, long timeStamp)
		{
			this.MouseLocation = mouseLocation;
			this.MouseSpeed = mouseSpeed;
			this.TimeStamp = timeStamp;
		}
	}
}
