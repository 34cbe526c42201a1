/*
 * Manages the form's audio playback. It fills the device combo box for the backend chosen by the
 * static outputDevice code and builds a matching NAudio player: 0 is DirectSound, 1 is WASAPI, 2
 * is WaveOut, 1000 is ASIO, 3 takes the WMP branches, and any other value falls back to WaveOut.
 * To play a playlist item, play checks its cache state and the blacklist, opens the file through
 * AudioFileReader, SampleChannel and MeteringSampleProvider, loads lyrics, and moves the item to
 * the played list. The fields waveOut, audioFileReader and setVolumeDelegate are shared by every
 * method here, and CreateWaveOut must run before CreateInputStream, Init and Play. Stopping the
 * device, whether the song ended, a timer enforced the length limit or a button skipped it,
 * reaches OnPlaybackStopped, which clears musicSystem's current-song fields.
 */
using GalriVia;
using NAudio.CoreAudioApi;
using NAudio.Wave;
using NAudio.Wave.SampleProviders;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace DanmuMusic {
	public partial class ConsoleForm : Form {
        #region 声音设备相关

        /// <summary>
        /// 初始化下拉输出设备
        /// </summary>
        private void InitialiseDeviceComboDirectSound() {
            // Binding DirectSound devices with ValueMember "Guid" makes SelectedValue a Guid,
            // which SelectedDeviceDirectSound unboxes when the player is created.
            try {
                // DataSource is cleared first so the display and value members are set before the
                // new list is bound.
                comboBoxSoundDevice.DataSource = null;
                comboBoxSoundDevice.DisplayMember = "Description";
                comboBoxSoundDevice.ValueMember = "Guid";
                comboBoxSoundDevice.DataSource = DirectSoundOut.Devices;
                // When allowSaveComboBoxOutputDevice is true, the first device is selected.
                // Otherwise the saved choice is restored from the ini, and initIni runs first, as
                // it does before every ini access in this file.
                if (this.allowSaveComboBoxOutputDevice) {
                    if (comboBoxSoundDevice.Items.Count > 0) {
                        comboBoxSoundDevice.SelectedIndex = 0;
                    }
                }
                else {
                    this.initIni();
                    Danmu.Common.LoadIniToForm(comboBoxSoundDevice);
                }
            } catch (Exception ex) {
                // Errors are shown only in debug mode; otherwise they are swallowed and the combo
                // may stay empty.
                if (isDebug) { Danmu.Common.showError(ex); }
            }
        }


        /// <summary>
        /// 初始化下拉设备
        /// </summary>
        private bool InitialiseDeviceComboAsio() {
            try {
                comboBoxSoundDevice.DataSource = null;
                // WinForms refuses changes to Items while a DataSource is bound, so the binding
                // left by the DirectSound fill is removed before clearing.
                comboBoxSoundDevice.Items.Clear();

                // ASIO driver names are added as plain strings, so SelectedItem is a string, and
                // SelectedDeviceNameAsio depends on that.
                var driverNames = AsioOut.GetDriverNames();
                var driverAvailable = false;

                foreach (var name in driverNames) {
                    comboBoxSoundDevice.Items.Add(name);
                    driverAvailable = true;
                }

                // The selection logic runs only when at least one driver name was added. With no
                // drivers, or on any exception, the method returns false.
                if (driverAvailable) {
                    if (this.allowSaveComboBoxOutputDevice) {
                        if (comboBoxSoundDevice.Items.Count > 0) {
                            comboBoxSoundDevice.SelectedIndex = 0;
                        }
                    }
                    else {
                        this.initIni();
                        Danmu.Common.LoadIniToForm(comboBoxSoundDevice);
                    }
                }
                return driverAvailable;
            } catch (Exception ex) {
                if (isDebug) { Danmu.Common.showError(ex); }
                return false;
            }
        }

        /// <summary>
        /// 初始化下拉输出设备
        /// </summary>
        private void InitialiseDeviceComboWaveOut() {
            try {
                comboBoxSoundDevice.DataSource = null;
                comboBoxSoundDevice.Items.Clear();
                // Entries are added in device-number order, so combo index n is WaveOut device n.
                // SelectedDeviceWaveOut relies on this; for example, the second entry "Device 1
                // (...)" opens device 1.
                for (var n = 0; n < WaveOut.DeviceCount; n++) {
                    var capabilities = WaveOut.GetCapabilities(n);
                    comboBoxSoundDevice.Items.Add(string.Format(Danmu.Common.TEXT("Device {0} ({1})"), n, capabilities.ProductName));
                }
                if (this.allowSaveComboBoxOutputDevice) {
                    if (comboBoxSoundDevice.Items.Count > 0) {
                        comboBoxSoundDevice.SelectedIndex = 0;
                    }
                }
                else {
                    this.initIni();
                    Danmu.Common.LoadIniToForm(comboBoxSoundDevice);
                }
            } catch (Exception ex) {
                if (isDebug) { Danmu.Common.showError(ex); }
            }
        }
        #endregion

        /// <summary>
        /// 初始化设置
        /// </summary>
        private void initPlay() {
            InitialiseOutputDevice();
        }

        #region 声音设置相关

        private int getOutputDevice() {
            // The backend code is a static field, so every ConsoleForm instance reads the same
            // value.
            return ConsoleForm.outputDevice;
        }
        private int getSoundDevice() {
            // SelectedIndex is -1 when nothing is selected.
            return this.comboBoxSoundDevice.SelectedIndex;
        }

        /// <summary>
        /// The latency argument is passed to each backend constructor. Code 3 is not handled here,
        /// because CreateWaveOut routes it to the WMP path before calling this method.
        /// </summary>
        public IWavePlayer CreateDevice(int latency) {
            switch (getOutputDevice()) {
                case 0:
                    return CreateDeviceDirectSound(latency);
                case 1:
                    return CreateDeviceWasapiOut(latency);
                case 2:
                    return CreateDeviceWaveOut(latency);
                case 1000:
                    return CreateDeviceAsio(latency);
                default:
                    return CreateDeviceWaveOut(latency);
            }
        }
        /// <summary>
        /// CallbackStrategy decides the player type. Event gives a WaveOutEvent; otherwise WaveOut
        /// is given a window callback or a function callback. Any constructor exception is reported
        /// in debug mode and null is returned.
        /// </summary>
        public IWavePlayer CreateDeviceWaveOut(int latency) {
            try {
                IWavePlayer device;
                var callbackMethod = this.CallbackStrategy;
                if (callbackMethod == WaveCallbackStrategy.Event) {
                    device = new WaveOutEvent {
                        DeviceNumber = this.SelectedDeviceWaveOut,
                        DesiredLatency = latency
                    };
                }
                else {
                    var callback = callbackMethod == WaveCallbackStrategy.NewWindow ? WaveCallbackInfo.NewWindow() : WaveCallbackInfo.FunctionCallback();
                    device = new WaveOut(callback) {
                        DeviceNumber = this.SelectedDeviceWaveOut,
                        DesiredLatency = latency
                    };
                }
                return device;
            } catch (Exception ex) {
                if (ConsoleForm.isDebug) { Danmu.Common.showError(ex); }
            }
            return null;
        }
        /// <summary>
        /// The combo index is used directly as the WaveOut device number, which holds only after
        /// InitialiseDeviceComboWaveOut has filled the list.
        /// </summary>
        public int SelectedDeviceWaveOut
        {
            get {
                return this.comboBoxSoundDevice.SelectedIndex;
            }
        }

        /// <summary>
        /// The previous device and reader are closed first, so only one player and one file reader
        /// exist at a time. The latency is fixed at 300 ms for every NAudio backend.
        /// </summary>
        private void CreateWaveOut() {
            try {
                CloseWaveOut();
                var latency = 300;
                // Code 3 uses the WMP branch and leaves waveOut null.
                if (getOutputDevice() == 3) {
                    CreateDeviceWMP(latency);
                    return;
                }
                waveOut = CreateDevice(latency);
                // The stop handler is attached to each new device; it resets the current-song
                // state when the device stops for any reason.
                waveOut.PlaybackStopped += OnPlaybackStopped;
            } catch (Exception ex) {
                if (ConsoleForm.isDebug) { Danmu.Common.showError(ex); }
            }
        }
        private void OnPlaybackStopped(object sender, StoppedEventArgs e) {
            // A late stop of a device that play() has already replaced leaves the new song alone.
            if (waveOut != null && sender != waveOut) { return; }
            // Rewinding the reader is wrapped separately, so a reader that was already disposed
            // cannot stop the state reset that follows.
            try {
                try {
                    if (this.audioFileReader != null) {
                        this.audioFileReader.Position = 0;
                    }
                } catch {

                }
                appendSysLogRichTextBox(Danmu.Common.TEXT("播放结束，开始下一首"));
                refershSongInfoName("");
                refershSongInfoLyric("");
                refershSongInfoArtist("");
                // Clearing the current item, the lyric and both timestamps marks that nothing is
                // playing.
                musicSystem.currentPlayItem = null;
                musicSystem.currentLyric = null;
                musicSystem.currentSongOverTimestamp = 0;
                musicSystem.currentSongStartTimestamp = 0;
            } catch (Exception ex) {
                if (ConsoleForm.isDebug) { Danmu.Common.showError(ex); }
            }
        }
        private void CloseWaveOut() {
            // Code 3 closes through the WMP branch; every other code releases the NAudio objects.
            var outType = getOutputDevice();
            if (outType == 3) {
                CloseWaveOutWmp(); return;
            }
            CloseWaveOutNaudio();
        }
        private void CloseWaveOutWmp() {
        }
        /// <summary>
        /// Order matters here. The device is stopped before the reader it pulls from is disposed.
        /// setVolumeDelegate is dropped together with the reader so that the volume slider no
        /// longer reaches the old SampleChannel. Only then is the device disposed.
        /// </summary>
        private void CloseWaveOutNaudio() {
            try {
                if (waveOut != null) {
                    waveOut.Stop();
                }
                if (audioFileReader != null) {
                    audioFileReader.Dispose();
                    setVolumeDelegate = null;
                    this.audioFileReader = null;
                }
                try {
                    if (waveOut != null) {
                        waveOut.Dispose();
                        // waveOut becomes null here, so a stop event from this device that arrives
                        // later still passes the guard in OnPlaybackStopped.
                        waveOut = null;
                    }
                } catch {

                }
            } catch {
            }
        }

        public IWavePlayer CreateDeviceDirectSound(int latency) {
            // The Guid comes from the DirectSound-bound combo; the latency is the buffer size in
            // milliseconds.
            return new DirectSoundOut(SelectedDeviceDirectSound, latency);
        }
        public Guid SelectedDeviceDirectSound {
            get {
                // The unboxing holds only while the combo is bound by
                // InitialiseDeviceComboDirectSound. With no selection or string items it throws,
                // and CreateWaveOut catches the exception.
                return (Guid)comboBoxSoundDevice.SelectedValue;
            }
        }


        public IWavePlayer CreateDeviceAsio(int latency) {
            // The driver is chosen by the name string that InitialiseDeviceComboAsio stored in the
            // combo.
            return new AsioOut(SelectedDeviceNameAsio);
        }
        public string SelectedDeviceNameAsio
        {
            get {
                return (string)comboBoxSoundDevice.SelectedItem;
            }
        }

        public MMDevice SelectedDeviceWasapiOut
        {
            get {
                // This requires the combo's SelectedValue to be an MMDevice; any other item makes
                // the cast throw.
                return (MMDevice)comboBoxSoundDevice.SelectedValue;
            }
        }
        public AudioClientShareMode ShareMode {
            get {
                // Shared mode lets other applications keep using the same endpoint while the song
                // plays.
                return AudioClientShareMode.Shared;
            }
        }
        public bool UseEventCallback {
            get {
                // false makes WasapiOut run without event-driven buffer callbacks.
                return false;
            }
        }
        public IWavePlayer CreateDeviceWasapiOut(int latency) {
            // The latency is passed as WASAPI's buffer latency in milliseconds.
            var device = new WasapiOut(this.SelectedDeviceWasapiOut, this.ShareMode, this.UseEventCallback, latency);
            return device;
        }

        /// <summary>
        /// Does the same reset as OnPlaybackStopped but never reads e, so any play-state change
        /// clears the current item.
        /// </summary>
        private void wmp_PlayStateChange(object sender, AxWMPLib._WMPOCXEvents_PlayStateChangeEvent e) {
            appendSysLogRichTextBox(Danmu.Common.TEXT("播放结束，开始下一首"));
            refershSongInfoName("");
            refershSongInfoLyric("");
            refershSongInfoArtist("");
            musicSystem.currentPlayItem = null;
            musicSystem.currentLyric = null;
            musicSystem.currentSongOverTimestamp = 0;
            musicSystem.currentSongStartTimestamp = 0;
        }
        public void CreateDeviceWMP(int latency) {
        }
        private bool isWmpPlaying() {
            return true;
        }
        private ISampleProvider CreateInputStream(string fileName) {
            try {
                // The reader is kept in a field because the position timer, the scroll handler and
                // CloseWaveOutNaudio all use it.
                this.audioFileReader = new AudioFileReader(fileName);
                // true makes SampleChannel convert mono sources to stereo, so every file reaches
                // the device in the same channel layout.
                var inputStream = new SampleChannel(audioFileReader, true);
                inputStream.PreVolumeMeter += this.OnPreVolumeMeter;
                // The delegate captures this song's SampleChannel, so slider changes reach only
                // the song currently loaded.
                this.setVolumeDelegate = (vol) => inputStream.Volume = vol;
                // The metering wrapper is the provider handed to the player, so its volume events
                // fire as the device reads samples.
                var meteringStream = new MeteringSampleProvider(inputStream);
                meteringStream.StreamVolume += this.OnPostVolumeMeter;
                return meteringStream;
            } catch (Exception ex) {
                if (ConsoleForm.isDebug) { Danmu.Common.showError(ex); }
            }
            // A null result tells playNaudio the file could not be opened, and it reports
            // NotSupportSong.
            return null;

        }
        private void OnPreVolumeMeter(object sender, StreamVolumeEventArgs e) {
        }

        private void OnPostVolumeMeter(object sender, StreamVolumeEventArgs e) {
        }

        private void trackBarPosition_Scroll(object sender, EventArgs e) {
            var outType = getOutputDevice();
            if (outType == 3) {
                trackBarPositionWmp(); return;
            }
            trackBarPositionNaudio();
        }
        private void trackBarPositionNaudio() {
            try {
                if (waveOut != null) {
                    // The track bar works as a percentage. For a 240 s song, a value of 25 seeks
                    // to 240 × 25 / 100 = 60 s. A null reader throws and is reported in debug
                    // mode.
                    audioFileReader.CurrentTime = TimeSpan.FromSeconds(audioFileReader.TotalTime.TotalSeconds * trackBarPosition.Value / 100.0);
                }
            } catch (Exception ex) {
                if (ConsoleForm.isDebug) { Danmu.Common.showError(ex); }
            }
        }
        private void trackBarPositionWmp() {
        }

        public WaveCallbackStrategy CallbackStrategy {
            get {
                // Every call builds a new item and returns only its strategy.
                var item = new CallbackComboItem(Danmu.Common.TEXT("Window"), WaveCallbackStrategy.NewWindow);
                // A new-window callback is used on Windows, so WaveOut callbacks run through a hidden
                // window's message loop; without Windows' message windows (Unix) an event callback.
                if (Environment.OSVersion.Platform == PlatformID.Unix) { item = new CallbackComboItem(Danmu.Common.TEXT("Event"), WaveCallbackStrategy.Event); }
                return item.Strategy;
            }
        }
        private void volumeSlider1_VolumeChanged(object sender, EventArgs e) {
            try {
                if (setVolumeDelegate != null) {
                    // With no song loaded the delegate is null, and only the saved value changes;
                    // playNaudio applies the slider level to the next song.
                    setVolumeDelegate(this.volumeSlider1.Volume);
                }
                this.initIni();
                // The level is stored under section "volume", key "percent", as the slider's value
                // converted to text.
                Danmu.Common.ini.WriteString(Danmu.Common.TEXT("volume"), Danmu.Common.TEXT("percent"), this.volumeSlider1.Volume + "");
            } catch (Exception ex) {
                if (ConsoleForm.isDebug) { Danmu.Common.showError(ex); }
            }
        }
        #endregion

        #region 按钮事件
        private void PauseButton_Click(object sender, EventArgs e) {
            try {
                // Pauses only a playing device. The pause button text is left unchanged, unlike
                // pauseNaudio, which keeps the text in step.
                if (waveOut != null && waveOut.PlaybackState == PlaybackState.Playing) {
                    waveOut.Pause();
                }
            } catch (Exception ex) {
                if (ConsoleForm.isDebug) { Danmu.Common.showError(ex); }
            }
        }
        private void Stop_Click(object sender, EventArgs e) {
            // Closing also disposes the reader; the resulting stop event clears the current-song
            // fields.
            CloseWaveOut();
        }
        #endregion

        #region Timer操作事件

        private void playTimer_Tick(object sender, EventArgs e) {
            var outType = getOutputDevice();
            if (outType == 3) {
                playTimerTickWmp(); return;
            }
            playTimerTickNaudio();
        }
        private void playTimerTickWmp() {
        }
        private void playTimerTickNaudio() {
            try {
                // Time and progress are shown only while a device and a reader exist and playback
                // is not Stopped.
                if (waveOut != null && audioFileReader != null && waveOut.PlaybackState != PlaybackState.Stopped) {
                    TimeSpan currentTime = waveOut.PlaybackState != PlaybackState.Stopped ? audioFileReader.CurrentTime : TimeSpan.Zero;
                    // Example: 90 s into a 240 s song gives 100 × 90 / 240 = 37.5, which truncates
                    // to 37. Math.Min keeps the value within the bar's Maximum.
                    trackBarPosition.Value = Math.Min(trackBarPosition.Maximum, (int)(100 * currentTime.TotalSeconds / audioFileReader.TotalTime.TotalSeconds));
                    // Shows whole minutes and the seconds part, so 125 s reads "02:05".
                    playInfoCurrentTimeTextBox.Text = string.Format(Danmu.Common.TEXT("{0:00}:{1:00}"), (int)currentTime.TotalMinutes, currentTime.Seconds);
                    if (coldSongLengthCheckBox.Checked) {
                        // The limit is whole minutes read from the text box. Non-numeric text
                        // makes int.Parse throw, and the limit is skipped for that tick.
                        var targetLength = int.Parse(coldSongLengthMinuteTextBox.Text);
                        // With a limit of 5, skipping starts at 5:00.x, because TotalMinutes must
                        // exceed 5. The stop that follows moves later ticks into the reset branch
                        // below.
                        if (currentTime.TotalMinutes > targetLength) {
                            appendSysLogRichTextBox(Danmu.Common.TEXT("超时切歌"));
                            NextSong(getOutputDevice());
                        }
                    }
                }
                else {
                    // With no device, no reader or a stopped device, the bar and both time boxes
                    // are cleared.
                    trackBarPosition.Value = 0;
                    playInfoCurrentTimeTextBox.Text = "";
                    playInfoTotalTimeTextBox.Text = "";
                }
            } catch (Exception ex) {
                if (ConsoleForm.isDebug) { Danmu.Common.showError(ex); }
            }
        }
        #endregion

        #region 交互部分

        /// <summary>
        /// 刷新设备列表
        /// </summary>
        private void refershWaveOutDeviceButton_Click(object sender, EventArgs e) {
            // Rebuilds the device list, for example after a device is plugged in.
            InitialiseOutputDevice();
        }
        #endregion



        #region 播放歌曲相关

        /// <summary>
        /// 播放一首歌
        /// </summary>
        private bool play(MusicProtocol.PlayItem playItem) {
            // Only the early checks return false: no item or metadata, an unfinished download, or
            // a missing file. A blacklisted item, a failed play and a caught exception all return
            // true.
            try {
                if (playItem == null || playItem.songFullMsg == null) {
                    return false;
                }
                // Only a fully cached item (downloadProgress 100) with a cache path is played; a partial
                // download returns false so the caller picks the next song instead of waiting.
                if (playItem.downloadProgress < 100 || playItem.songFullMsg == null || string.IsNullOrEmpty(playItem.songFullMsg.songSavedNameInFilesystem)) {
                    var msg = string.Format(Danmu.Common.TEXT("歌曲{0}未缓存完成, 将提前播放下一首"), playItem.name);
                    appendSysLogRichTextBox(msg);
                    return false;
                }
                // Idle items look first in the idle cache folder and requested items in the other
                // cache folder. Local songs use their saved file path as it is.
                var file = playItem.isIdle ? this.getCacheIdlePath(playItem) : this.getCacheCachePath(playItem);
                if (playItem.songFullMsg.musicPlatform == MusicProtocol.MusicPlatforms.Local) {
                    file = playItem.songFullMsg.songSavedNameInFilesystem;
                }
                var exist = File.Exists(file);
                if (!exist) {
                    // If the file is not in the expected folder, the other cache folder is tried,
                    // so a file cached for the other list is still found.
                    file = !playItem.isIdle ? this.getCacheIdlePath(playItem) : this.getCacheCachePath(playItem);
                    exist = File.Exists(file);
                }
                // A missing file sets downloadProgress to -1 so the item is cached again, and false is
                // returned so that the next song plays.
                if (!exist) {
                    playItem.downloadProgress = -1;
                    var msg = string.Format(Danmu.Common.TEXT("歌曲{0}缓存后被删除,将重新缓存,现在提前播放下一首"), playItem.name);
                    appendSysLogRichTextBox(msg);
                    return false;
                }

                // An item is blacklisted if either its resolved metadata (songName and
                // artistsNameString) or its requested name and artist match. The radio button
                // chooses exact or loose matching.
                if (musicSystem.playlist.isExistAtBlacklist(playItem.songFullMsg.songName, playItem.songFullMsg.artistsNameString, this.blacklistExactRadioButton.Checked)
                    || musicSystem.playlist.isExistAtBlacklist(playItem.name, playItem.artist, this.blacklistExactRadioButton.Checked)) {
                    var msg = string.Format(Danmu.Common.TEXT("歌曲{0}为黑名单歌曲, 无法播放"), playItem.name);
                    appendSysLogRichTextBox(msg);
                    // A blacklisted item is removed from the request playlist, and true is
                    // returned with nothing played.
                    musicSystem.playlist.playlist.Remove(playItem);//删除列表
                    refershPlaylistListView();
                    return true;
                }
                var result = play(file);
                // A failed play marks the item with downloadProgress -100. Only fallback items are removed
                // here; requested items stay in the playlist.
                if (result != PlayResult.Success) {
                    var msg = string.Format(Danmu.Common.TEXT("歌曲{0}不支持, 无法播放, 将自动删除"), playItem.name);
                    appendSysLogRichTextBox(msg);
                    playItem.downloadProgress = -100;
                    if (playItem.isIdle) {
                        musicSystem.playlist.idlelist.Remove(playItem);//删除列表
                        refershIdlelistListView();
                    }
                }
                // The end timestamp is the start plus the song's duration, in the same units; a
                // start of 1000 and a duration of 200 give 1200. These fields are set even when
                // play(file) failed.
                musicSystem.currentSongStartTimestamp = Danmu.Common.GetTimeStamp2();
                musicSystem.currentSongOverTimestamp = playItem.songFullMsg.duration + musicSystem.currentSongStartTimestamp;
                musicSystem.currentPlayItem = playItem;
                // Lyrics are looked up only when fType is set. A local song tries its own name
                // with ".lyric", then ".lrc". Every item then tries savedName + "." + fType in its
                // own cache folder, then in the other one.
                string lrcfile = "";
                if (!string.IsNullOrEmpty(playItem.songFullMsg.fType)) {
                    if (playItem.songFullMsg.musicPlatform == MusicProtocol.MusicPlatforms.Local) {
                        var file2 = new FileInfo(file);
                        lrcfile = file2.FullName.Replace(file2.Extension, ".lyric");
                        if (!File.Exists(lrcfile)) {
                            lrcfile = file2.FullName.Replace(file2.Extension, ".lrc");
                        }
                    }
                    if (!File.Exists(lrcfile)) {
                        lrcfile = Path.Combine(playItem.isIdle ? getCacheIdlePath() : getCacheCachePath(), playItem.songFullMsg.songSavedNameInFilesystem + Danmu.Common.TEXT(".") + playItem.songFullMsg.fType);
                    }
                    if (!File.Exists(lrcfile)) {
                        lrcfile = Path.Combine(!playItem.isIdle ? getCacheIdlePath() : getCacheCachePath(), playItem.songFullMsg.songSavedNameInFilesystem + Danmu.Common.TEXT(".") + playItem.songFullMsg.fType);
                    }
                    if (File.Exists(lrcfile)) {
                        // The file is trimmed, and an empty file leaves currentLyric unchanged.
                        string content = GalriVia.FileIO.ReadFromFile(lrcfile, isDebug).Trim();
                        if (!string.IsNullOrEmpty(content)) {
                            // Each platform's own parser handles lyrics cached from that platform.
                            // Local files choose a parser by which platform name appears in the
                            // lyric path, and fall back to the plain-text parser.
                            switch (playItem.songFullMsg.musicPlatform) {
                                case MusicProtocol.MusicPlatforms.Cloud163:
                                    musicSystem.currentLyric = MusicProtocol.Cloud163.generateLyricByJson(content);
                                    break;
                                case MusicProtocol.MusicPlatforms.Kugou:
                                    musicSystem.currentLyric = MusicProtocol.Kugou.generateLyricByJson(content);
                                    break;
                                case MusicProtocol.MusicPlatforms.QQMusic:
                                    musicSystem.currentLyric = MusicProtocol.QQMusic.generateLyricByJson(content);
                                    break;
                                case MusicProtocol.MusicPlatforms.Local:
                                    if (lrcfile.Contains(MusicProtocol.MusicPlatforms.Cloud163.ToString())) {
                                        musicSystem.currentLyric = MusicProtocol.Cloud163.generateLyricByJson(content);
                                    }
                                    else if (lrcfile.Contains(MusicProtocol.MusicPlatforms.Kugou.ToString())) {
                                        musicSystem.currentLyric = MusicProtocol.Kugou.generateLyricByJson(content);
                                    }
                                    else if (lrcfile.Contains(MusicProtocol.MusicPlatforms.QQMusic.ToString())) {
                                        musicSystem.currentLyric = MusicProtocol.QQMusic.generateLyricByJson(content);
                                    }
                                    else {
                                        musicSystem.currentLyric = musicSystem.generateLyricByString(content);
                                    }
                                    break;
                            }
                            if (musicSystem.currentLyric != null) {
                                // Sorting uses the sentence type's own comparison, so the lines
                                // are ordered before display.
                                musicSystem.currentLyric.sentences.Sort();
                            }
                        }
                    }
                }
                //刷新信息
                appendSysLogRichTextBox(Danmu.Common.TEXT("播放歌曲: ") + playItem.songFullMsg.songName);
                // The item moves from the list it came from, the idle list or the request
                // playlist, into the played list.
                if (playItem.isIdle) {
                    musicSystem.flowIdlelist2Playedlist(playItem);
                }
                else {
                    musicSystem.flowPlaylist2Playedlist(playItem);
                }
                refershPlaylistListView();
            } catch (Exception ex) {
                if (ConsoleForm.isDebug) { Danmu.Common.showError(ex); }
            }
            return true;
        }
        private PlayResult play(string fileName) {
            var outType = getOutputDevice();
            // Code 3 goes to the WMP branch and is always reported as Success.
            if (outType == 3) {
                playWmp(fileName);
                return PlayResult.Success;
            }
            return playNaudio(fileName);
        }
        private void playWmp(string fileName) {
        }
        private PlayResult playNaudio(string fileName) {
            #region NAudio
            try {
                // A device that is already playing keeps its current song and Success is returned.
                // A paused device resumes. A new file is loaded only when there is no device or it
                // is Stopped.
                if (waveOut != null) {

                    if (waveOut.PlaybackState == PlaybackState.Playing) {
                        return PlayResult.Success;
                    }
                    if (waveOut.PlaybackState == PlaybackState.Paused) {
                        waveOut.Play();
                        return PlayResult.Success;
                    }
                }
                try {
                    // This recreates the device, which also disposes the previous device and
                    // reader.
                    CreateWaveOut();
                } catch (Exception ex) {
                    appendSysLogRichTextBox(ex, Danmu.Common.TEXT("初始化设备失败，将重试"));
                    return PlayResult.Error;
                }

                ISampleProvider sampleProvider = null;
                try {
                    sampleProvider = CreateInputStream(fileName);
                } catch (Exception ex) {
                    appendSysLogRichTextBox(ex, Danmu.Common.TEXT("加载文件失败，将重试"));
                    return PlayResult.Error;
                }
                // A file the reader cannot open is reported as NotSupportSong, not Error.
                if (sampleProvider == null) {
                    return PlayResult.NotSupportSong;
                }
                //设置文字
                if (this.audioFileReader != null) {
                    playInfoTotalTimeTextBox.Text = string.Format(Danmu.Common.TEXT("{0:00}:{1:00}"), (int)audioFileReader.TotalTime.TotalMinutes, audioFileReader.TotalTime.Seconds);
                }

                try {
                    // If CreateWaveOut left waveOut null or the format is rejected, the exception
                    // here returns Error.
                    waveOut.Init(sampleProvider);
                } catch (Exception ex) {
                    appendSysLogRichTextBox(ex, Danmu.Common.TEXT("初始化播放器失败，将重试"));
                    return PlayResult.Error;
                }

                // The slider level is applied before and after Play, so the song does not start at
                // SampleChannel's default volume of 1.0.
                if (this.setVolumeDelegate != null) {
                    setVolumeDelegate(this.volumeSlider1.Volume);
                }
                waveOut.Play();
                if (this.setVolumeDelegate != null) {
                    setVolumeDelegate(this.volumeSlider1.Volume);
                }
            } catch (Exception ex) {
                if (ConsoleForm.isDebug) { Danmu.Common.showError(ex); }
                return PlayResult.Error;
            }
            #endregion
            return PlayResult.Success;
        }

        #endregion

        #region 按钮事件
        /// <summary>
        /// The current lyric and item are cleared before stopping. outputDevice must be a boxed
        /// int, as every call here passes getOutputDevice(), or the cast throws.
        /// </summary>
        private void NextSong(object outputDevice) {
            musicSystem.currentLyric = null;
            musicSystem.currentPlayItem = null;
            if ((int)outputDevice == 3) {
                NextSongWmp(); return;
            }
            NextSongNaudio();
        }
        private void NextSongWmp() {
        }
        private void NextSongNaudio() {
            #region NAudio
            try {
                if (waveOut != null) {
                    // Only Stop is called; the device and reader are kept. The Stopped state then
                    // makes the next playNaudio call recreate both, and PlaybackStopped resets the
                    // current-song fields.
                    waveOut.Stop();
                    this.pausePlaySongButton.Text = Danmu.Common.TEXT("暂停");
                }
            } catch (Exception ex) {
                if (ConsoleForm.isDebug) { Danmu.Common.showError(ex); }
            }
            #endregion
        }
        private void nextSongButton_Click(object sender, EventArgs e) {
            NextSong(getOutputDevice());
        }

        private void delPlaySongButton_Click(object sender, EventArgs e) {
            try {
                // Runs for fallback songs, or for songs the streamer ("主播") added. Every idle-list
                // entry sharing the current song's songFullMsg, compared with ==, is removed. With
                // no current item the exception skips both the removal and the skip to the next
                // song.
                if (musicSystem.currentPlayItem.isIdle || musicSystem.currentPlayItem.username == "主播") {
                    List<MusicProtocol.PlayItem> list = new List<MusicProtocol.PlayItem>();
                    // Matches are collected first, because removing from a List while enumerating
                    // it throws.
                    foreach (var item in musicSystem.playlist.idlelist) {//删除类似播放过的歌曲
                        if (item.songFullMsg != null) {
                            if (item.songFullMsg == musicSystem.currentPlayItem.songFullMsg) {
                                list.Add(item);
                            }
                        }
                    }
                    foreach (var item in list) {
                        musicSystem.playlist.idlelist.Remove(item);
                    }
                    refershIdlelistListView();
                }

                NextSong(getOutputDevice());
            } catch (Exception ex) {
                if (ConsoleForm.isDebug) { Danmu.Common.showError(ex); }
            }
        }
        private void pause() {
            var outType = getOutputDevice();
            if (outType == 3) {
                pauseWmp(); return;
            }
            pauseNaudio();
        }
        private void pauseWmp() {
        }
        private void pauseNaudio() {
            #region NAudio
            try {
                // The button text holds the state. "播放" (play) means paused, so a click resumes
                // and shows "暂停" (pause). Otherwise a playing device is paused and the text
                // becomes "播放".
                if (this.pausePlaySongButton.Text == Danmu.Common.TEXT("播放")) {
                    if (waveOut != null) {
                        this.pausePlaySongButton.Text = Danmu.Common.TEXT("暂停");
                        if (waveOut.PlaybackState == PlaybackState.Playing) {
                            return;
                        }
                        if (waveOut.PlaybackState == PlaybackState.Paused) {
                            waveOut.Play();
                            return;
                        }
                    }
                }
                else {
                    if (waveOut != null) {
                        this.pausePlaySongButton.Text = Danmu.Common.TEXT("播放");
                        if (waveOut.PlaybackState == PlaybackState.Playing) {
                            waveOut.Pause();
                        }
                    }
                }
            } catch (Exception ex) {
                if (ConsoleForm.isDebug) { Danmu.Common.showError(ex); }
            }
            #endregion
        }
        private void pausePlaySongButton_Click(object sender, EventArgs e) {
            pause();
        }



        private void add2IdlelistButton_Click(object sender, EventArgs e) {
            try {
                // A new idle item is built from the current song's resolved name and artists, with
                // "主播" as the requester. The pushIdlelist result is not checked before the success
                // message.
                if (musicSystem.currentPlayItem != null) {
                    string name = musicSystem.currentPlayItem.songFullMsg.songName;
                    string authorname = musicSystem.currentPlayItem.songFullMsg.artistsNameString;
                    MusicProtocol.PlayItem p = new MusicProtocol.PlayItem(name, authorname, Danmu.Common.TEXT("主播"), true);
                    musicSystem.playlist.pushIdlelist(p);
                    refershIdlelistListView();
                    appendSysLogRichTextBox(string.Format(Danmu.Common.TEXT("成功添加至空闲列表: {0} - {1}"), name, authorname));
                }
                else {
                    MessageBox.Show(Danmu.Common.TEXT("添加失败, 当前未播放歌曲或无法获取当前播放歌曲"));
                }
            } catch (Exception ex) {
                if (ConsoleForm.isDebug) { Danmu.Common.showError(ex); }
            }
        }

        private void add2BlacklistButton_Click(object sender, EventArgs e) {
            try {
                if (musicSystem.currentPlayItem != null) {
                    string name = musicSystem.currentPlayItem.songFullMsg.songName;
                    string authorname = musicSystem.currentPlayItem.songFullMsg.artistsNameString;
                    MusicProtocol.BlackItem p = new MusicProtocol.BlackItem(name, authorname, Danmu.Common.TEXT("主播"), Danmu.Common.TEXT("主播添加"));
                    // Only Success refreshes the list and skips the current song. A duplicate
                    // entry and any other result each show their own error.
                    var res = musicSystem.playlist.pushBlacklist(p);
                    if (res == MusicProtocol.Result.OrderResult.Success) {
                        refershBlacklistListView();
                        appendSysLogRichTextBox(string.Format(Danmu.Common.TEXT("成功添加至黑名单: {0} - {1}"), name, authorname));
                        NextSong(getOutputDevice());
                    }
                    else if (res == MusicProtocol.Result.OrderResult.队列中已有歌曲) {
                        Danmu.Common.showError(Danmu.Common.TEXT("添加至黑名单失败, 黑名单中已有此歌曲"));
                    }
                    else {
                        Danmu.Common.showError(Danmu.Common.TEXT("添加至黑名单失败, 未知错误, 请稍后再试"));
                    }
                }
                else {
                    Danmu.Common.showError(Danmu.Common.TEXT("添加失败, 当前未播放歌曲或无法获取当前播放歌曲"));
                }
            } catch (Exception ex) {
                if (ConsoleForm.isDebug) { Danmu.Common.showError(ex); }
            }
        }



        private void obsShowTimer_Tick(object sender, EventArgs e) {
            try {
                var result = "";
                // The radio button chooses the basic or the advanced overlay text.
                if (obsShowBasicRadioButton.Checked) {
                    result = getOBSShowBasicString();
                }
                else {
                    result = getOBSShowAdvanceString();
                }
                this.obsShowTextBox.Text = result;

                // The text goes to the text box and through sharedMemory on every tick. When
                // isStop is set, the timer stops only after this final send.
                sharedMemory.Send(result);
                if (isStop) {
                    obsShowTimer.Stop();
                }
            } catch (Exception ex) {
                if (ConsoleForm.isDebug) { Danmu.Common.showError(ex); }
            }
        }

        #endregion
    }
}
