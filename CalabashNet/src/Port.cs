/*
 * Public INet class with nothing but an empty parameterless constructor.
 */
using Calabash.Net.Interface;

namespace Calabash.Net
{
    /// <summary>
    /// 端口
    /// </summary>
    public class Port : INet
    {
        public Port()
        {

        }
    }
}
