/*
 * Carries a snapshot of the pressed keys, the Shift and Caps Lock state and a timestamp;
 * IsRemoveMessage stays false unless the caller passes true.
 */
using System.Collections.Generic;

namespace GalriVia.ClientIPC
{
	public class KeyboardStateMessage
	{
		public string MessageType = "KeyboardStateMessage";

		/// <summary>
		/// The empty list is replaced by whatever the constructor receives, including null.
		/// </summary>
		public List<PressedKeyInfo> PressedKeysList = new List<PressedKeyInfo>();

		public bool IsShiftDown;

		public bool IsCapsLockActive;

		public bool IsRemoveMessage;

		public long TimeStamp;

		public KeyboardStateMessage(List<PressedKeyInfo> pressedKeysList, bool isShiftDown, bool isCapsLockActive, long timeStamp, bool isRemoveMessage = false)
		{
			this.PressedKeysList = pressedKeysList;
			this.IsShiftDown = isShiftDown;
			this.IsCapsLockActive = isCapsLockActive;
			this.TimeStamp = timeStamp;
			this.IsRemoveMessage = isRemoveMessage;
		}
	}
}
