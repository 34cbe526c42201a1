/*
 * Describes one pressed key: its code, its display text, and its press time and duration in
 * milliseconds. GetTextParts gives a few common keys fixed labels.
 */
using System.Collections.Generic;

namespace GalriVia.ClientIPC
{
	public class PressedKeyInfo
	{
		public PressedKeyInfo(int keyCode, string keyText, long pressedTimeMs, long DurationMs)
		{
			this.KeyCode = keyCode;
			this.KeyText = keyText;
			this.PressedTimeMs = pressedTimeMs;
			this.DurationMs = DurationMs;
		}

		/// <summary>
		/// This is an iterator, so the switch runs only when the sequence is enumerated, and it
		/// overwrites KeyText itself. For example, KeyCode 160 or 161 becomes "Shift", while any
		/// other code keeps the text passed in. It always yields exactly one element.
		/// </summary>
		public IEnumerable<string> GetTextParts()
		{
			switch (this.KeyCode)
			{
			case 8:
				this.KeyText = "Back";
				break;
			case 13:
				this.KeyText = "Enter";
				break;
			case 32:
				this.KeyText = "Space";
				break;
			case 37:
				this.KeyText = "←";
				break;
			case 38:
				this.KeyText = "↑";
				break;
			case 39:
				this.KeyText = "→";
				break;
			case 40:
				this.KeyText = "↓";
				break;
			case 160:
			case 161:
				this.KeyText = "Shift";
				break;
			}
			yield return this.KeyText;
			yield break;
		}

		public int KeyCode;

		public string KeyText;

		public long PressedTimeMs;

		public long DurationMs;
	}
}
