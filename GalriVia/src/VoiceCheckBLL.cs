/*
 * Reports voice-service usage to a fixed HTTP endpoint every 20 minutes from a timer, or on
 * demand. Callers set the identifying properties and raise UseTimes as the service is used. Each
 * report sends the count read at its start and then subtracts that amount.
 */
using System;
using System.Text;
using System.Timers;

namespace GalriVia
{
    public class VoiceCheckBLL
    {
        #region const
        public enum VoiceServiceType
        {
            TTS = 1,
            ASR = 2,
        }
        public enum VoiceServiceProvider
        {
            Baidu = 1,
            Usc,
            IFly,
        }

        #endregion

        private const string SEND_URL = "http://check.example/voice/check.php";
        System.Timers.Timer checkTimer;

        #region property
        public int PluginId { get; set; }
        public int PluginVersion { get; set; }
        public int PlatformId { get; set; }
        public string RoomName { get; set; }
        public string MachineGuid { get; set; }
        public VoiceServiceType ServiceType { get; set; }
        public VoiceServiceProvider ServiceProvider { get; set; }
        public int UseTimes { get; set; }
        public string Param1 { get; set; }
        public string Param2 { get; set; }
        public string Param3 { get; set; }
        #endregion

        public VoiceCheckBLL()
        {
            checkTimer = new System.Timers.Timer();
            // 1000 ms × 60 × 20 = 1,200,000 ms, a 20-minute period.
            checkTimer.Interval = 1000 * 60 * 20;
            // Enabling here starts the countdown at construction, before StartCheck is called, and
            // AutoReset repeats it every period.
            checkTimer.Enabled = true;
            checkTimer.AutoReset = true;
            checkTimer.Elapsed += new ElapsedEventHandler(AutoCheck);
            UseTimes = 0;
        }

        public void StartCheck()
        {
            checkTimer.Start();
        }

        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, so this can overlap
        /// ManualCheck.
        /// </summary>
        private void AutoCheck(object sender, ElapsedEventArgs e)
        {
            // Reading the count once keeps the value sent and the amount later subtracted equal.
            int reported = UseTimes;
            Console.WriteLine("AutoCheck:" + DateTimeBLL.GetTimeHHMMSS() + "  UseTimes:" + reported);
            // Twelve comma-separated fields in fixed order: the enums are sent as their integer
            // values, and the last field is the DateTimeBLL second stamp.
            string sendParams = string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                PluginId,
                PluginVersion,
                PlatformId,
                RoomName,
                MachineGuid,
                (int)ServiceType,
                (int)ServiceProvider,
                reported,
                Param1,
                Param2,
                Param3,
                DateTimeBLL.CurrentSecondStamp()
                );
            Console.WriteLine("sendParams:{0}", sendParams);

            string result = Network.PostWebRequest(SEND_URL, sendParams, System.Text.Encoding.UTF8, 10000);
            Console.WriteLine("result:{0}", result);
            lock (this)
            {
                // Subtracting instead of zeroing keeps uses counted during the post: if 5 were
                // reported and 2 more arrived meanwhile, UseTimes ends at 2.
                UseTimes -= reported;
            }
        }

        public void ManualCheck()
        {
            int reported = UseTimes;
            Console.WriteLine("ManualCheck:" + DateTimeBLL.GetTimeHHMMSS() + "  UseTimes:" + reported);
            string sendParams = string.Format("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11}",
                PluginId,
                PluginVersion,
                PlatformId,
                RoomName,
                MachineGuid,
                (int)ServiceType,
                (int)ServiceProvider,
                reported,
                Param1,
                Param2,
                Param3,
                DateTimeBLL.CurrentSecondStamp()
                );
            Console.WriteLine("sendParams:{0}", sendParams);

            string result = Network.PostWebRequest(SEND_URL, sendParams, System.Text.Encoding.UTF8, 10000);
            Console.WriteLine("result:{0}", result);
            lock (this)
            {
                UseTimes -= reported;
                // Stop then Start resets the countdown, so the next automatic report comes a full
                // 20 minutes after this one.
                checkTimer.Stop();
                checkTimer.Start();
            }
        }
    }
}
