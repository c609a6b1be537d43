/*
 * Request message for a score lookup that carries a room, the fan to find and an integer interval.
 * QueryCommand passes it to IScoreCentreHandler.Query, and it is registered under code 102001.
 */
using System;
using Calabash.Business.Score.Model;
using Calabash.Business.Score.Request;
using Calabash.Tools.Model.Protocol;

namespace Calabash.Business.Score.Command.Args
{
    public class ScoreQueryFactor : RequestMessageImp, IFactor
    {

        public string Type
        {
            // Same string as RequestConfig.SCORE_QUERY_FACTOR.
            get { return "ScoreQueryFactor"; }
        }

        /// <summary>
        /// 唯一直播房间
        /// </summary>
        public UniqueRoom  UniqueRoom { get; set; }

        /// <summary>
        ///  搜索信息
        /// </summary>
        public Fans Fans { get; set; }

        public int IntervalTime { get; set; }

    }
}
