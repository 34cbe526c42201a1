/*
 * Periodically sends a record about the running component to a remote HTTP endpoint. start copies
 * the caller's values into item, loads or creates a persistent id through initGuid, and arms a
 * timer that calls doWork every checkTime milliseconds, with one extra call straight away. doWork
 * does the request on a BackgroundWorker, and isBusy keeps it from overlapping with itself. Before
 * sending, doWork either fills a missing room name or platform id from an ini file under the
 * user's application data folder (GetRoomInfo) or saves the current values there (SetRoomInfo).
 * ChangeRoom updates the room and sends at once only when something changed.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Timers;

namespace GalriVia
{
	[Obsolete]
	public class Check
	{
		/// <summary>
		/// Timer interval in milliseconds: 1200000 ms is 20 minutes.
		/// </summary>
		private int checkTime = 1200000;

		private string url = "http://check.example/check.php".TEXT();

		/// <summary>
		/// Shared record that start and ChangeRoom write and that doWork reads on a worker thread;
		/// no lock guards its fields.
		/// </summary>
		private Check.CheckItem item = new Check.CheckItem();

		/// <summary>
		/// When true, doWork also writes each outgoing record to a numbered text file in the
		/// working directory; it starts false.
		/// </summary>
		private bool isDebug;

		private Timer timer;

		private bool isStarted;

		/// <summary>
		/// Set under lock by doWork and cleared when the worker completes, so at most one send runs
		/// at a time.
		/// </summary>
		private bool isBusy;

		private int debugCount;

		[Obsolete]
		public string getGuid()
		{
			bool flag = this.item == null;
			string result;
			if (flag)
			{
				result = "";
			}
			else
			{
				result = this.item.guid;
			}
			return result;
		}

		[Obsolete]
		public void start(int platformId, Check.Type type, int version, string roomName, string val1, string val2, string val3)
		{
			try
			{
				// A second start while already started is ignored, so stop must be called before
				// new settings take effect.
				bool flag = this.isStarted;
				if (!flag)
				{
					this.isStarted = true;
					// A timer left behind by stop is disabled and unhooked before a new one
					// replaces it, so only one timer drives doWork.
					bool flag2 = this.timer != null;
					if (flag2)
					{
						this.timer.Enabled = false;
						this.timer.Elapsed -= this.doWork;
						this.timer.Stop();
					}
					// The id is loaded before the first send so that the record carries it.
					this.initGuid();
					this.item.platformID = platformId;
					this.item.type = type;
					this.item.version = version;
					this.item.roomName = roomName;
					this.item.val1 = val1;
					this.item.val2 = val2;
					this.item.val3 = val3;
					this.timer = new Timer((double)this.checkTime);
					this.timer.Enabled = true;
					this.timer.Elapsed += this.doWork;
					this.timer.Start();
					// Sends once immediately instead of waiting for the first interval to pass.
					this.doWork(null, null);
				}
			}
			catch (Exception ex)
			{
				Log.Write(ex, Log.LogType.Unknown);
			}
		}

		[Obsolete]
		public void stop()
		{
			// The timer is only disabled, not disposed; the next start unhooks it.
			bool flag = this.timer != null;
			if (flag)
			{
				this.timer.Enabled = false;
			}
			this.isStarted = false;
		}

		[Obsolete]
		public void ChangeRoom(int platformId, string roomname)
		{
			try
			{
				// Compared before overwriting, so a call with the same platform and room sends
				// nothing.
				bool flag = platformId != this.item.platformID || roomname != this.item.roomName;
				this.item.platformID = platformId;
				this.item.roomName = roomname;
				if (flag)
				{
					this.doWork(null, null);
				}
			}
			catch (Exception ex)
			{
				Log.Write(ex, Log.LogType.Unknown);
			}
		}

		private void doWork(object source, ElapsedEventArgs e)
		{
			bool flag;
			// Reading and setting the flag together under the lock stops two ticks from both
			// starting a worker; a tick that finds it already true returns without sending.
			lock (this)
			{
				flag = this.isBusy;
				this.isBusy = true;
			}
			if (!flag)
			{
				try
				{
					BackgroundWorker backgroundWorker = new BackgroundWorker();
					backgroundWorker.DoWork += delegate(object ew, DoWorkEventArgs sw)
					{
						try
						{
							// Types at 10000 and above switch the endpoint for the rest of this
							// object's life, because url is never set back.
							bool flag2 = (int)this.item.type >= 10000;
							if (flag2)
							{
								this.url = "http://service.example:7001/check.php".TEXT();
							}
							// If either value is missing, both are looked up in the ini file;
							// otherwise the current values are saved, so the file keeps the last
							// known room.
							bool flag3 = string.IsNullOrEmpty(this.item.roomName) || this.item.platformID <= 0;
							if (flag3)
							{
								this.GetRoomInfo();
							}
							else
							{
								this.SetRoomInfo();
							}
							// Eight comma-separated fields in a fixed order; for example platform
							// 3, type danmu (1) and version 5 give "3,1,5,room,guid,v1,v2,v3".
							// Commas inside the strings are not escaped.
							string text = string.Format("{0},{1},{2},{3},{4},{5},{6},{7}".TEXT(), new object[]
							{
								this.item.platformID,
								(int)this.item.type,
								this.item.version,
								this.item.roomName,
								this.item.guid,
								this.item.val1,
								this.item.val2,
								this.item.val3
							});
							bool flag4 = this.isDebug;
							if (flag4)
							{
								this.debugCount++;
								File.WriteAllText(this.debugCount.ToString() + ".txt".TEXT(), DateTime.Now.ToString() + "\r\n".TEXT() + text);
							}
							// The record is base64-encoded and sent as query parameter a.
							text = Encrypt.ToBase64(text);
							this.isBusy = true;
							string text2 = Contact.HttpGetConnectToServer(this.url + "?a=".TEXT() + text, Encoding.UTF8, "");
							// A reply of exactly "1" for a type below 10000 leads to a second GET
							// carrying the same encoded record.
							bool flag5 = text2 == "1" && (int)this.item.type < 10000;
							if (flag5)
							{
								Contact.HttpGetConnectToServer("https://guild.example/api/active?msg=".TEXT() + text, Encoding.UTF8, "");
							}
						}
						catch (Exception ex)
						{
							Log.Write(ex, Log.LogType.Unknown);
						}
					};
					backgroundWorker.RunWorkerCompleted += delegate(object ew, RunWorkerCompletedEventArgs sw)
					{
						// Runs even when the work failed, because DoWork catches its own
						// exceptions; this frees the flag for the next tick.
						this.isBusy = false;
					};
					backgroundWorker.RunWorkerAsync();
				}
				catch (Exception ex)
				{
					// If the worker could not start, the flag is freed here, otherwise no later
					// tick would ever send.
					this.isBusy = false;
					Log.Write(ex, Log.LogType.Unknown);
				}
			}
		}

		public void initGuid()
		{
			try
			{
				string folderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
				string text = Path.Combine(folderPath, "GalriVia".TEXT());
				bool flag = !Directory.Exists(text);
				if (flag)
				{
					Directory.CreateDirectory(text);
				}
				string text2 = Path.Combine(text, "pluginsinfo.ini".TEXT());
				CalabashIni.IniFile iniFile = new CalabashIni.IniFile(text2);
				// The id is stored in the ini file so the same value is reused across runs; a new
				// GUID is written only when the key is absent or empty.
				this.item.guid = iniFile.ReadString("base".TEXT(), "info".TEXT(), "", "UTF-8");
				bool flag2 = string.IsNullOrEmpty(this.item.guid);
				if (flag2)
				{
					this.item.guid = Guid.NewGuid().ToString();
					iniFile.WriteString("base".TEXT(), "info".TEXT(), this.item.guid, "UTF-8");
				}
			}
			catch (Exception ex)
			{
				Log.Write(ex, Log.LogType.Unknown);
			}
		}

		[Obsolete]
		public void SetRoomInfo()
		{
			try
			{
				string folderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
				string text = Path.Combine(folderPath, "GalriVia".TEXT());
				bool flag = !Directory.Exists(text);
				if (flag)
				{
					Directory.CreateDirectory(text);
				}
				string text2 = Path.Combine(text, "pluginsinfo.ini".TEXT());
				CalabashIni.IniFile iniFile = new CalabashIni.IniFile(text2);
				// Only a positive id and a non-blank name are saved, so empty values never
				// overwrite stored ones.
				bool flag2 = this.item.platformID > 0;
				if (flag2)
				{
					iniFile.WriteInteger("base".TEXT(), "platform_id".TEXT(), this.item.platformID, "UTF-8");
				}
				bool flag3 = !string.IsNullOrEmpty(this.item.roomName.Trim());
				if (flag3)
				{
					iniFile.WriteString("base".TEXT(), "room_name".TEXT(), this.item.roomName, "UTF-8");
				}
			}
			catch (Exception ex)
			{
				Log.Write(ex, Log.LogType.Unknown);
			}
		}

		[Obsolete]
		public void GetRoomInfo()
		{
			try
			{
				string folderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
				string text = Path.Combine(folderPath, "GalriVia".TEXT());
				bool flag = !Directory.Exists(text);
				if (flag)
				{
					Directory.CreateDirectory(text);
				}
				string text2 = Path.Combine(text, "pluginsinfo.ini".TEXT());
				CalabashIni.IniFile iniFile = new CalabashIni.IniFile(text2);
				// Fills only the values that are missing and keeps anything set by start or
				// ChangeRoom; 0 and "" are used when the file lacks the keys.
				bool flag2 = this.item.platformID <= 0;
				if (flag2)
				{
					this.item.platformID = iniFile.ReadInteger("base".TEXT(), "platform_id".TEXT(), 0, "UTF-8");
				}
				bool flag3 = string.IsNullOrEmpty(this.item.roomName);
				if (flag3)
				{
					this.item.roomName = iniFile.ReadString("base".TEXT(), "room_name".TEXT(), "", "UTF-8");
				}
			}
			catch (Exception ex)
			{
				Log.Write(ex, Log.LogType.Unknown);
			}
		}

		public class CheckItem
		{
			public int platformID;

			public Check.Type type;

			public int version;

			public string roomName = "";

			public string guid = "";

			public string val1 = "";

			public string val2 = "";

			public string val3 = "";
		}

		/// <summary>
		/// Values at or above 10000 select the other endpoint in doWork and skip the follow-up
		/// request.
		/// </summary>
		public enum Type
		{
			none,
			danmu,
			thanks,
			music,
			zimu,
			randomDanmu,
			timertext,
			vote,
			lottery,
			effect,
			effectXiaojie,
			bgm,
			giftshow,
			signin,
			boardShow,
			face,
			clock,
			donatepot,
			imagepro,
			effectpro,
			airplay,
			autostream = 22,
			danmuYiliaoV = 51,
			pandatoolsthanks = 61,
			pandatoolsbgm,
			pandatoolszimu,
			tools = 100,
			adv = 201,
			danmuPro = 101,
			king,
			lotteryPro = 108,
			emojiGame = 109,
			replay = 110,
			danmuStudio = 1001,
			thanksStudio = 1002,
			musicStudio = 1003,
			bgmStudio = 1011,
			randomDanmuStudio = 1005,
			effectproStudio = 1019,
			airplayStudio = 1020,
			boardShowStudio = 1021,
			pandatoolsbgmStudio = 1062,
			danmuProStudio = 1101,
			kingStudio = 1102,
			calabashservice = 10001,
			shagent = 10011
		}
	}
}
