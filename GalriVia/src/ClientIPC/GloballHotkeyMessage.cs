/*
 * Plain data classes for hotkey settings, hotkey presses and heartbeats, each filled from its
 * constructor and stamped with TimeStamp. The four message classes carry a MessageType field
 * holding their own class name, so a receiver can tell them apart; HeartbeatMessage2 uses a
 * read-only Type property for this instead. The request and response messages hold lists of the
 * per-hotkey info classes declared first.
 */
using System;
using System.Collections.Generic;

namespace GalriVia.ClientIPC
{
    /// <summary>
    /// Has the fields of HotkeyRequestInfo plus ClientId and LastPressedTime; the constructor does
    /// not set LastPressedTime, so it starts at 0.
    /// </summary>
    public class HotkeyInfo
	{
		public HotkeyInfo(string token, int clientId, int functionId, List<int> keyList, int coldTime, long timeStamp)
		{
			this.Token = token;
			this.ClientId = clientId;
			this.FunctionId = functionId;
			// The list is stored by reference, so later changes made by the caller show up here.
			this.KeyList = keyList;
			this.ColdTime = coldTime;
			this.TimeStamp = timeStamp;
		}

		public string Token = "";

		/// <summary>
		/// -1 is only the field default; the constructor always overwrites it.
		/// </summary>
		public int ClientId = -1;

		public int FunctionId = -1;

		public List<int> KeyList;

		public int LastPressedTime;

		public int ColdTime;

		public long TimeStamp;
	}

	public class HotkeyRequestInfo
	{
		public HotkeyRequestInfo(string token, int functionId, List<int> keyList, int coldTime, long timeStamp)
		{
			this.Token = token;
			this.FunctionId = functionId;
			this.KeyList = keyList;
			this.ColdTime = coldTime;
			this.TimeStamp = timeStamp;
		}

		public string Token = "";

		public int FunctionId = -1;

		public List<int> KeyList;

		public int ColdTime;

		public long TimeStamp;
	}

	public class HotkeyResponseInfo
	{
		public HotkeyResponseInfo(int functionId, string token, int coldTime, string result, long timeStamp)
		{
			this.FunctionId = functionId;
			this.Token = token;
			this.ColdTime = coldTime;
			this.Result = result;
			this.TimeStamp = timeStamp;
		}

		public int FunctionId = -1;

		public string Token = "";

		public string Result = "";

		public int ColdTime;

		public long TimeStamp;
	}

	public class HotkeySettingRequsetMessage
	{
		/// <summary>
		/// listCount is stored separately and is not checked against list.Count.
		/// </summary>
		public HotkeySettingRequsetMessage(ActionType action, int clientId, Platform platformId, int processId, int listCount, List<HotkeyRequestInfo> list, long timeStamp)
		{
			this.Action = action;
			this.ClientId = clientId;
			this.PlatformId = platformId;
			this.ProcessId = processId;
			this.ListCount = listCount;
			this.HotKeyInfoList = list;
			this.TimeStamp = timeStamp;
		}

		/// <summary>
		/// Fixed to the class name and not set by the constructor.
		/// </summary>
		public string MessageType = "HotkeySettingRequsetMessage";

		public ActionType Action;

		public int ClientId = -1;

		public Platform PlatformId;

		public int ProcessId = -1;

		public int ListCount = -1;

		public List<HotkeyRequestInfo> HotKeyInfoList;

		public long TimeStamp;
	}

	public class HotkeySettingResponseMessage
	{
		public HotkeySettingResponseMessage(ActionType action, int clientId, List<HotkeyResponseInfo> list, long timeStamp)
		{
			this.Action = action;
			this.ClientId = clientId;
			this.HotkeyInfoList = list;
			this.TimeStamp = timeStamp;
		}

		public string MessageType = "HotkeySettingResponseMessage";

		public ActionType Action;

		public List<HotkeyResponseInfo> HotkeyInfoList;

		public int ClientId = -1;

		public long TimeStamp;
	}

	public class OnHotkeyPressedMessage
	{
		public OnHotkeyPressedMessage(ActionType action, int clientId, int functionId, string content, long timeStamp)
		{
			this.Action = action;
			this.ClientId = clientId;
			this.FunctionId = functionId;
			this.Content = content;
			this.TimeStamp = timeStamp;
		}

		public string MessageType = "OnHotkeyPressedMessage";

		public ActionType Action;

		public int ClientId = -1;

		public int FunctionId = -1;

		public string Content = "";

		public long TimeStamp;
	}

	public class HeartbeatMessage
	{
		public HeartbeatMessage(ActionType action, int clientId, long timeStamp)
		{
			this.Action = action;
			this.ClientId = clientId;
			this.TimeStamp = timeStamp;
		}

		public string MessageType = "HeartbeatMessage";

		public ActionType Action;

		public int ClientId = -1;

		public long TimeStamp;
	}

	public class HeartbeatMessage2
	{
		/// <summary>
		/// Constant, so every instance reports "HeartbeatRequest"; unlike the other messages this
		/// one uses properties rather than fields.
		/// </summary>
		public string Type
		{
			get
			{
				return "HeartbeatRequest";
			}
		}

		public string PluginId { get; set; }

		public string BusinessId { get; set; }

		public int SecondStamp { get; set; }
	}
}
