/*
 * Produces random identifiers of several lengths by formatting a freshly generated Guid and
 * cutting pieces out of its text.
 */
using System;

namespace GalriVia
{
    ///<summary>
    ///Guid系统唯一标识符
    ///<Remarks>生成系统唯一标识符的工具类，堪称超级好用</Remarks>
    ///</summary>
    public class GuidBLL
    {
        ///<summary>
        ///获取32位字母结合的Guid
        ///</summary>
        public static string GetGuidLetters()
        {
            return Guid.NewGuid().ToString("N");
        }

        ///<summary>
        ///获取8位字母结合的Guid
        ///</summary>
        public static string GetGuidPrefix()
        {
            // The default Guid format is 8-4-4-4-12 hex digits separated by hyphens, so this takes
            // the first group.
            return Guid.NewGuid().ToString().Substring(0, 8);
        }

        ///<summary>
        /// 获取12位字母结合的Guid
        ///</summary>
        public static string GetGuidSuffix()
        {
            string guid = Guid.NewGuid().ToString();
            return guid.Substring(guid.Length - 12, 12);
        }

        ///<summary>
        ///获取20位字母结合的Guid
        ///</summary>
        public static string GetGuidPresuffix()
        {
            string guid = Guid.NewGuid().ToString();
            // First group plus last group gives 8+12 = 20 hex digits with no hyphens.
            return guid.Substring(0, 8) + guid.Substring(guid.Length - 12, 12);
        }
    }
}
