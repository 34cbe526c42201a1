/*
 * Groups the status codes returned for cut, deposit, draw, order, prior and song-flow operations.
 * In every enum Success is 1 and each failure is negative, so a value above zero marks success.
 * The failure members keep their Chinese names.
 */
namespace MusicProtocol
{
    public class Result
    {

        public enum CutResult
        {
            Success = 1,
            未知错误 = -1,
            权限不足 = -2
        }

        public enum DepositResult
        {
            Success = 1,
            未知错误 = -1,
            存款金额错误 = -2
        }

        public enum DrawResult
        {
            Success = 1,
            未知错误 = -1,
            消费金额错误 = -2,
            余额不足 = -3
        }

        public enum OrderResult
        {
            Success = 1,
            未知错误 = -1,
            未到冷却时间 = -2,
            队列中已有歌曲 = -3,
            错误点歌命令 = -4,
            黑名单歌曲 = -5,
            只允许点播空闲列表中的歌曲 = -6
        }

        public enum PriorResult
        {
            Success = 1,
            未知错误 = -1,
            余额不足 = -2,
            未找到相应歌曲 = -3,
            错误优先命令 = -4
        }

        /// <summary>
        /// -3 carries the same member name as in OrderResult; no member here uses -2.
        /// </summary>
        public enum SongFlowResult
        {
            Success = 1,
            未知错误 = -1,
            队列中已有歌曲 = -3
        }
    }
}
