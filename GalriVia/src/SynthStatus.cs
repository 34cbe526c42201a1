namespace GalriVia
{
    public enum SynthStatus
    {
        /// <summary>
        /// 还有音频（合成已经有了一部分音频）
        /// </summary>
        MSP_TTS_FLAG_STILL_HAVE_DATA = 1,
        /// <summary>
        /// 合成完毕
        /// </summary>
        MSP_TTS_FLAG_DATA_END = 2,
        /// <summary>
        /// 取消运行状态（合并在同一种情况中，将该标志置0）
        /// </summary>
        MSP_TTS_FLAG_CMD_CANCELED = 0
    }
}
