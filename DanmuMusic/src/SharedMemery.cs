using System;
using System.Drawing;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Text;

namespace DanmuMusic
{
    /// <summary>
    /// 与OBS端共享的内存块: the console writes the overlay text, its state and the overlay style
    /// (the form's public style controls) into it; the OBS side reads it.
    /// The block is a file-backed map, Path.GetTempPath()/DanmuMusicSharedMemery (65536 bytes),
    /// because a named map is not shared between processes under Mono. Layout, little-endian:
    ///   0      int32  seq          incremented before and after every write (odd while one is under
    ///                              way); a reader reads seq, the fields, seq again, and reads again
    ///                              when seq was odd or moved
    ///   4      int32  pleaseStart  1 after SendPleaseStart (the console asks to be started), 0 after Send
    ///   8      int32  styleVersion incremented every time the style is written
    ///   16     state  slot of 256 bytes: int32 length in chars, then UTF-16LE chars (启动中, 运行中, ...)
    ///   272    style  slot of 2048 bytes: int32 length, UTF-16LE "key=value" lines: font, size, bold,
    ///                 italic, underline, foreColor, foreAlpha, backColor, backAlpha, outline,
    ///                 outlineSize, outlineColor, outlineAlpha, compatibleChars, hotkeyCutSong,
    ///                 hotkeyBlacklist (colours #RRGGBB, alphas percent with 100 = opaque, flags 1/0)
    ///   2320   text   slot to the end of the block: int32 length, UTF-16LE overlay text (cut to fit)
    /// </summary>
    public class SharedMemery
    {
        public const string BlockName = "DanmuMusicSharedMemery";
        public const int Size = 65536, SeqOffset = 0, PleaseStartOffset = 4, StyleVersionOffset = 8;
        public const int StateOffset = 16, StateSize = 256, StyleOffset = 272, StyleSize = 2048, TextOffset = 2320;

        private ConsoleForm form;
        private bool isDebug;
        private MemoryMappedViewAccessor view;
        private int needSetSettingTimes = 1;
        private readonly object writeLock = new object();

        public static string BlockPath
        {
            get { return Path.Combine(Path.GetTempPath(), BlockName); }
        }

        public SharedMemery(ConsoleForm form, bool isDebug)
        {
            this.form = form;
            this.isDebug = isDebug;
            try
            {
                var map = MemoryMappedFile.CreateFromFile(BlockPath, FileMode.OpenOrCreate, null, Size);
                view = map.CreateViewAccessor(0, Size);
                // 清掉上次运行留下的内容
                view.Write(SeqOffset, 0);
                Write(() =>
                {
                    view.Write(PleaseStartOffset, 0);
                    WriteSlot(StateOffset, StateSize, "");
                    WriteSlot(TextOffset, Size - TextOffset, "");
                });
            }
            catch (Exception ex)
            {
                if (isDebug) { Danmu.Common.showError(ex); }
            }
        }

        /// <summary>Overlay text (every 500 ms while running); the style too while it is pending.</summary>
        public void Send(string text)
        {
            Write(() =>
            {
                view.Write(PleaseStartOffset, 0);
                WriteSlot(TextOffset, Size - TextOffset, text);
                WriteStyleIfNeeded();
            });
        }

        public void SendState(string state)
        {
            Write(() => WriteSlot(StateOffset, StateSize, state));
        }

        /// <summary>Asks the OBS side to show that the console must be started; the style goes along while pending.</summary>
        public void SendPleaseStart()
        {
            Write(() =>
            {
                view.Write(PleaseStartOffset, 1);
                WriteStyleIfNeeded();
            });
        }

        /// <summary>The style is written again with the next Send or SendPleaseStart.</summary>
        public void resetNeedSetSettingTimes()
        {
            needSetSettingTimes = 1;
        }

        private void WriteStyleIfNeeded()
        {
            if (needSetSettingTimes <= 0)
            {
                return;
            }
            needSetSettingTimes--;
            var sb = new StringBuilder();
            sb.Append("font=").Append(form.fontButton.Text).Append('\n');
            sb.Append("size=").Append(form.sizeNumericUpDown.Value).Append('\n');
            sb.Append("bold=").Append(Flag(form.isBCheckBox.Checked)).Append('\n');
            sb.Append("italic=").Append(Flag(form.isICheckBox.Checked)).Append('\n');
            sb.Append("underline=").Append(Flag(form.isUCheckBox.Checked)).Append('\n');
            sb.Append("foreColor=").Append(Rgb(form.foreColorPanel.BackColor)).Append('\n');
            sb.Append("foreAlpha=").Append(form.foreColorAplhaTextBox.Text).Append('\n');
            sb.Append("backColor=").Append(Rgb(form.backgroundPanel.BackColor)).Append('\n');
            sb.Append("backAlpha=").Append(form.backGroundAlphaTextBox.Text).Append('\n');
            sb.Append("outline=").Append(Flag(form.useOutLineCheckBox.Checked)).Append('\n');
            sb.Append("outlineSize=").Append(form.outlineSizeValueNumericUpDown.Value).Append('\n');
            sb.Append("outlineColor=").Append(Rgb(form.outlineColorPanel.BackColor)).Append('\n');
            sb.Append("outlineAlpha=").Append(form.outLineAlphaTextBox.Text).Append('\n');
            sb.Append("compatibleChars=").Append(Flag(form.isUnicoideCheckbox.Checked)).Append('\n');
            sb.Append("hotkeyCutSong=").Append(form.hotkeyCutSongTextBox.Text).Append('\n');
            sb.Append("hotkeyBlacklist=").Append(form.hotkeyBlacklistTextBox.Text).Append('\n');
            WriteSlot(StyleOffset, StyleSize, sb.ToString());
            view.Write(StyleVersionOffset, view.ReadInt32(StyleVersionOffset) + 1);
        }

        private static string Flag(bool b)
        {
            return b ? "1" : "0";
        }

        private static string Rgb(Color c)
        {
            return string.Format("#{0:X2}{1:X2}{2:X2}", c.R, c.G, c.B);
        }

        private void WriteSlot(int offset, int size, string s)
        {
            s = s ?? "";
            int n = Math.Min(s.Length, (size - 4) / 2);
            view.WriteArray(offset + 4, s.ToCharArray(0, n), 0, n);
            view.Write(offset, n);
        }

        private void Write(Action write)
        {
            if (view == null)
            {
                return;
            }
            try
            {
                lock (writeLock)
                {
                    view.Write(SeqOffset, view.ReadInt32(SeqOffset) + 1);
                    write();
                    view.Write(SeqOffset, view.ReadInt32(SeqOffset) + 1);
                }
            }
            catch (Exception ex)
            {
                if (isDebug) { Danmu.Common.showError(ex); }
            }
        }
    }
}
