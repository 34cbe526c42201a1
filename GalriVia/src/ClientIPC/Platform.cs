/*
 * Identifies the sending platform by explicit integer codes, 0 through 6, with no gaps.
 */
namespace GalriVia.ClientIPC
{
    /// <summary>
    /// 发送者平台ID
    /// </summary>
    public enum Platform
    {
        DANMU_HELPER = 0,
        DOUYU = 1,
        PANDA = 2,
        LONGZHU = 3,
        QUANMIN = 4,
        HUOMAO = 5,
        MOMO = 6
    }
}
