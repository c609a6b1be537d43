/*
 * Request message carrying an anchor, a fan and a decimal consume amount, tagged MusicFactor and
 * registered under code 101001; MusicCommand hands it to IScoreCentreHandler.Music.
 */
using Calabash.Business.Score.Model;
using Calabash.Business.Score.Request;

namespace Calabash.Business.Score.Command.Args
{
    public class MusicFactor : RequestMessageImp, IFactor
    {
        public string Type
        {
            get { return "MusicFactor"; }
        }

        /// <summary>
        /// 主播信息
        /// </summary>
        public Anchor Anchor { get; set; }

        /// <summary>
        ///  粉丝信息
        /// </summary>
        public Fans Fans { get; set; }

        public decimal Consume { get; set; }

    }
}
