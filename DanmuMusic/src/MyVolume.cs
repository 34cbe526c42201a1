namespace MyVolume
{
    /// <summary>
    /// The volume slider of the console: NAudio's VolumeSlider (Volume 0..1, VolumeChanged).
    /// </summary>
    public class MyVolume : NAudio.Gui.VolumeSlider
    {
    }
}
