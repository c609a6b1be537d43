/*
 * Holds the inputs for one score calculation tied to a fan id, with non-zero defaults: Price -1,
 * ActualCount 1, UnitCount and MaxScore int.MaxValue, UnitScore int.MinValue, Origin Other and a
 * new SignInDanmu.
 */
using Calabash.Business.Score.Response.Model;
using DanmuPro.OtherModule.SignIn;

namespace DanmuPro.Model
{
    public class ScoreCalculateCell
    {
        internal string FansId { get; set; } = string.Empty;
        internal string Name { get; set; }
        internal decimal Price { get; set; } = -1;
        internal int ActualCount { get; set; } = 1;
        internal int UnitCount { get; set; } = int.MaxValue;
        internal int MaxScore { get; set; } = int.MaxValue;
        internal int UnitScore { get; set; } = int.MinValue;
        internal int BaseScore { get; set; } = 0;
        internal int ExtraScore { get; set; } = 0;
        internal int ExtraScoreNum { get; set; } = 0;
        public SignInOrigin Origin { get; set; } = SignInOrigin.Other;
        internal SignInDanmu danmu { get; set; } = new SignInDanmu();
    }
}
