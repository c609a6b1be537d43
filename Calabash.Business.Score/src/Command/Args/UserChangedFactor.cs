/*
 * Request message for a user change that carries the anchor, CutoffTime, ZeroPointSeekSecond and a
 * token; registered under code 100006 and answered by UserChangedResponse.
 */
using Calabash.Business.Score.Model;
using Calabash.Business.Score.Request;

namespace Calabash.Business.Score.Command.Args
{
    public class UserChangedFactor : RequestMessageImp, IFactor
    {
        public string Type
        {
            get { return "UserChangedFactor"; }
        }
        public Anchor Anchor { get; set; }
        public int CutoffTime { get; set; }
        public int ZeroPointSeekSecond { get; set; }
        public string Token { get; set; }

    }
}
