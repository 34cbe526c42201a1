/*
 * Generates random integers from one shared Random, either as a list of picks drawn from a
 * shrinking pool or as a single value in a half-open range.
 */
using System;
using System.Collections.Generic;

namespace GalriVia
{
    /// <summary>
    /// 随机数组发生器
    /// </summary>
    public class Lottery
    {
        private static Random random = new Random();
        /// <summary>
        /// 生成随机数组--无重复生成
        /// </summary>
        /// <param name="max">随机数组最大值</param>
        /// <param name="length">随机数组长度</param>
        /// <returns></returns>
        public static List<int> GenerateRandomArray(int max, int length)
        {
            List<int> ret = new List<int>();
            List<int> digArr = new List<int>();
            for (int i = 0; i < length; i++)
            {
                // Refills the pool with 0..max-1 when it is empty, so max 3 and length 5 yield a
                // permutation of 0,1,2 followed by two distinct values.
                if (digArr.Count == 0)
                {
                    for (int j = 0; j < max; j++)
                    {
                        digArr.Add(j);
                    }
                }
                //现在的数组中，随机选择一个，将该位置清空   
                int pos = random.Next(digArr.Count);
                // With max of zero or less, the pool stays empty, so this indexing throws.
                ret.Add(digArr[pos]);
                digArr.RemoveAt(pos);
            }
            return ret;
        }
        /// <summary>
        /// 产生{min, max}空间的随机数
        /// </summary>
        /// <param name="min">从小值</param>
        /// <param name="max">到大值</param>
        /// <returns></returns>
        public static int GetRandomInt(int min, int max)
        {
            // Max is exclusive: min 5 and max 8 call Next(3), giving 5 to 7.
            return random.Next(max - min) + min;
        }
    }
}
