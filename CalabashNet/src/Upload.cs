/*
 * Internal INet class with nothing but an empty parameterless constructor.
 */
using Calabash.Net.Interface;

namespace Calabash.Net
{
    /// <summary>
    /// 文件上传
    /// </summary>
    internal class Upload : INet
    {
        public Upload()
        {

        }
    }
}
