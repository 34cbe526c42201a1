/*
 * Keeps one account per viewer with two separate balances, free coins and paid coins, and turns
 * gifts into deposits on them. Callers go through GiftStat: deposit creates an account on the
 * first gift, query checks funds without changing them, draw checks and subtracts, and balance
 * formats both amounts. All four find the account by a linear search over giftStatList, which is
 * the only shared state. ToJson and Generate save and restore that whole list, and Generate drops
 * or repairs bad records on the way in.
 */
using Danmu;
using Newtonsoft.Json;
using Platforms;
using System;
using System.Collections.Generic;
using System.IO;

namespace MusicProtocol
{
    /// <summary>
    /// 礼物子系统
    /// <para></para>
    /// 会计算礼物
    /// <para></para>
    /// 将用户的礼物转化为余额
    /// <para></para>
    /// 并且支持存取操作
    /// </summary>
    public class GiftStat
    {
        /// <summary>
        /// Holds one item per username in insertion order; deposit adds items and nothing here
        /// removes them. Generate does not merge repeated usernames, so lookups then use the first
        /// match.
        /// </summary>
        public List<GiftStatItem> giftStatList;

        /// <summary>
        /// 构造礼物子系统
        /// </summary>
        public GiftStat()
        {
            this.giftStatList = new List<GiftStatItem>();
        }


        /// <summary>
        /// 将礼物子系统的所有信息转换成Json
        /// </summary>
        public string ToJson()
        {
            return JsonConvert.SerializeObject(this.giftStatList);
        }

        /// <summary>
        /// 从Json生成礼物子系统
        /// </summary>
        public static GiftStat Generate(string json)
        {
            // Null or empty input yields null rather than an empty GiftStat, so callers must
            // handle null.
            if(string.IsNullOrEmpty(json))
            {
                return null;
            }
            try
            {
                GiftStat giftStat = new GiftStat();
                JsonSerializer serializer = new JsonSerializer();
                StringReader reader = new StringReader(json);
                // Any parse failure, including JSON that is not an array of items, throws and
                // reaches the catch below, which returns null.
                object jsonData = serializer.Deserialize(new JsonTextReader(reader), typeof(List<GiftStatItem>));
                List<GiftStatItem> GiftStatList = jsonData as List<GiftStatItem>;
                List<GiftStatItem> tmpList = new List<GiftStatItem>();
                foreach(GiftStatItem gsi in GiftStatList)
                {
                    // Entries that are null or have no username are dropped, since every lookup
                    // compares on username.
                    if (gsi != null && !string.IsNullOrEmpty(gsi.username))
                    {
                        // Negative balances are clamped to zero, so a restored account never
                        // starts below zero; for example freeCoin -3 and payCoin 5 load as 0 and
                        // 5.
                        if (gsi.freeCoin < 0) gsi.freeCoin = 0;
                        if (gsi.payCoin < 0) gsi.payCoin = 0;
                        tmpList.Add(gsi);
                    }
                }
                giftStat.giftStatList = tmpList;
                return giftStat;
            }
            catch(Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 给予余额
        /// <paramref name="username"/>
        /// </summary>
        public string balance(string username)
        {
            try
            {
                foreach (GiftStatItem gsi in this.giftStatList)
                {
                    if (gsi.username == username)
                    {
                        // The free amount comes first, then the paid amount, joined by
                        // Common.TEXT("/"); a user with freeCoin 2 and payCoin 10.5 gets 2, the
                        // separator, then 10.5.
                        return gsi.freeCoin + Common.TEXT("/") + gsi.payCoin;
                    }
                }
                // An unknown user is shown as having nothing in both balances rather than as an
                // error.
                return Common.TEXT("0/0");
            }
            catch(Exception)
            {
                return Common.TEXT("Error");
            }
            
        }


        /// <summary>
        /// 将礼物转化为存款
        /// </summary>
        public Result.DepositResult deposit(GiftItem giftItem)
        {
            try
            {
                string username = giftItem.userName;
                // The value is count times unit price: 3 gifts priced 0.5 give a coin of 1.5,
                // which goes to the free or paid balance according to the gift's isFree flag.
                double coin = giftItem.giftNumber * giftItem.gift.price;
                bool isFree = giftItem.gift.isFree;
                return this.deposit(username, coin, isFree);
            }
            catch(Exception)
            {
                // A null gift item or gift, or any other exception, maps to 未知错误 instead of
                // propagating.
                return Result.DepositResult.未知错误;
            }
            
        }

        /// <summary>
        /// 将礼物转化为存款
        /// <paramref name="username"/>
        /// <paramref name="coin"/>
        /// <paramref name="isFree"/>
        /// </summary>
        public Result.DepositResult deposit(string username, double coin, bool isFree)
        {
            // The first deposit for a name creates the account, and it is added even if the item
            // then rejects the amount, so a zero-coin deposit still leaves an empty 0/0 account.
            GiftStatItem gsi = this.select(username);
            if (gsi == null)
            {
                gsi = new GiftStatItem(username);
                this.giftStatList.Add(gsi);
            }
            return gsi.deposit(coin, isFree);
        }

        /// <summary>
        /// 用户查询账户余额是否足够
        /// <paramref name="username"/>
        /// <paramref name="coin"/>
        /// <paramref name="isFree"/>
        /// </summary>
        public Result.DrawResult query(string username, double coin, bool isFree)
        {
            // A zero cost always succeeds, even for a user with no account. Negative amounts fall
            // through, giving 余额不足 for an unknown user and 消费金额错误 for a known one.
            if(coin == 0)
            {
                return Result.DrawResult.Success;
            }
            GiftStatItem gsi = this.select(username);
            if(gsi == null)
            {
                return Result.DrawResult.余额不足;
            }
            return gsi.query(coin, isFree);
        }

        /// <summary>
        /// 用户取出存款
        /// <paramref name="username"/>
        /// <paramref name="coin"/>
        /// <paramref name="isFree"/>
        /// </summary>
        public Result.DrawResult draw(string username, double coin, bool isFree)
        {
            // Unlike query, draw has no zero shortcut: a zero amount from a known user returns
            // 消费金额错误, and an unknown user always gets 余额不足.
            GiftStatItem gsi = this.select(username);
            if (gsi == null)
            {
                return Result.DrawResult.余额不足;
            }
            return gsi.draw(coin, isFree);
        }

        

        /// <summary>
        /// 获取用户的账户
        /// <paramref name="username"/>
        /// </summary>
        private GiftStatItem select(string username)
        {
            // A linear scan returns the first exact, case-sensitive match, or null when the name
            // is absent.
            foreach(GiftStatItem gsi in this.giftStatList)
            {
                if(gsi.username.Equals(username))
                {
                    return gsi;
                }
            }
            return null;
        }


        /// <summary>
        /// 记录用户账户信息的一条记录
        /// </summary>
        public class GiftStatItem
        {
            public string username;
            /// <summary>
            /// Amounts are doubles, and the free and paid balances never pool: each is spent only
            /// by requests with the matching isFree flag.
            /// </summary>
            public double freeCoin;
            public double payCoin;

            /// <summary>
            /// 给指定用户新建存款账户
            /// <paramref name="username"/>
            /// </summary>
            public GiftStatItem(string username)
            {
                this.username = username;
                this.freeCoin = 0;
                this.payCoin = 0;
            }

            /// <summary>
            /// 向账户中存钱
            /// <paramref name="coin"/>
            /// <paramref name="isFree"/>
            /// </summary>
            public Result.DepositResult deposit(double coin, bool isFree)
            {
                // Zero or negative deposits are rejected with 存款金额错误 and leave both balances
                // unchanged.
                if(coin <= 0)
                {
                    return Result.DepositResult.存款金额错误;
                }

                if(isFree)
                {
                    this.freeCoin += coin;
                }
                else
                {
                    this.payCoin += coin;
                }
                return Result.DepositResult.Success;
            }

            /// <summary>
            /// 查询账户中余额是否足够
            /// <paramref name="coin"/>
            /// <paramref name="isFree"/>
            /// </summary>
            public Result.DrawResult query(double coin, bool isFree)
            {
                // This is a read-only check using the same comparison as draw, so Success here
                // means draw with the same arguments would succeed if nothing changes in between.
                if(coin <= 0)
                {
                    return Result.DrawResult.消费金额错误;
                }

                if(isFree)
                {
                    if(this.freeCoin >= coin)
                    {
                        return Result.DrawResult.Success;
                    }
                    else
                    {
                        return Result.DrawResult.余额不足;
                    }
                }
                else
                {
                    if(this.payCoin >= coin)
                    {
                        return Result.DrawResult.Success;
                    }
                    else
                    {
                        return Result.DrawResult.余额不足;
                    }
                }
            }

            /// <summary>
            /// 取用一定的钱数
            /// <paramref name="coin"/>
            /// <paramref name="isFree"/>
            /// </summary>
            public Result.DrawResult draw(double coin,bool isFree)
            {
                if(coin <= 0)
                {
                    return Result.DrawResult.消费金额错误;
                }
                // Subtraction happens only when the chosen balance covers the whole amount, so
                // balances never go below zero here. For example, with freeCoin 5, drawing 3 free
                // leaves 2, while drawing 6 returns 余额不足 and keeps 5.
                if(isFree)
                {
                    if(this.freeCoin >= coin)
                    {
                        this.freeCoin -= coin;
                    }
                    else
                    {
                        return Result.DrawResult.余额不足;
                    }
                }
                else
                {
                    if (this.payCoin >= coin)
                    {
                        this.payCoin -= coin;
                    }
                    else
                    {
                        return Result.DrawResult.余额不足;
                    }
                }
                return Result.DrawResult.Success;
            }
        }
    }
}
