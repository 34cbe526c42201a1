using System.Collections.Generic;
using System.IO;
using GalriVia.IO.Tire;

namespace GalriVia.IO
{
    public static class DirectoryInfoExtensions
    {
        /// <summary>
        /// 建立 depth 层的目录树（根节点为 dir 本身）
        /// </summary>
        public static DirectoryTire GetDirectorieTire(this DirectoryInfo dir, int depth)
        {
            DirectoryTire tire = new DirectoryTire();
            tire.Root = new DirectoryNode(tire) { Directory = dir };
            AddChildren(tire, tire.Root, depth);
            return tire;
        }

        private static void AddChildren(DirectoryTire tire, DirectoryNode node, int depth)
        {
            if (depth <= 0) return;
            DirectoryInfo[] subs;
            try
            {
                subs = node.Directory.GetDirectories();
            }
            catch (System.Exception)
            {
                return;
            }
            foreach (DirectoryInfo sub in subs)
            {
                DirectoryNode child = new DirectoryNode(tire) { Directory = sub };
                node.Add(child);
                AddChildren(tire, child, depth - 1);
            }
        }

        /// <summary>
        /// dir 本身及其子目录，depth 小于 0 时不限层数；skipDenied 为 true 时跳过无权访问的目录
        /// </summary>
        public static IEnumerable<DirectoryInfo> GetDirectories(this DirectoryInfo dir, int depth, bool skipDenied)
        {
            List<DirectoryInfo> result = new List<DirectoryInfo> { dir };
            Collect(dir, depth, skipDenied, result);
            return result;
        }

        private static void Collect(DirectoryInfo dir, int depth, bool skipDenied, List<DirectoryInfo> result)
        {
            if (depth == 0) return;
            DirectoryInfo[] subs;
            try
            {
                subs = dir.GetDirectories();
            }
            catch (System.Exception)
            {
                if (skipDenied) return;
                throw;
            }
            foreach (DirectoryInfo sub in subs)
            {
                result.Add(sub);
                Collect(sub, depth - 1, skipDenied, result);
            }
        }
    }
}
