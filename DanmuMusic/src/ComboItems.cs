using NAudio.CoreAudioApi;
using NAudio.Wave;

namespace DanmuMusic
{
    /// <summary>
    /// A WASAPI output in the sound device list, bound by the property names Description and Device.
    /// </summary>
    public class WasapiDeviceComboItem
    {
        public string Description { get; set; }
        public MMDevice Device { get; set; }
    }

    /// <summary>
    /// A WaveOut callback choice: its caption and strategy.
    /// </summary>
    public class CallbackComboItem
    {
        public CallbackComboItem(string text, WaveCallbackStrategy strategy)
        {
            Text = text;
            Strategy = strategy;
        }

        public string Text { get; private set; }
        public WaveCallbackStrategy Strategy { get; private set; }
    }
}
