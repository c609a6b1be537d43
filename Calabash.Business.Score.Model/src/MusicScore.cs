/*
 * Score for a single song request, whose starting value is set through Modify.
 */
namespace Calabash.Business.Score.Model
{
    /// <summary>
    /// 一次点播的积分
    /// </summary>
    public class MusicScore : ScoreImp
    {
        public MusicScore(decimal score = 0)
        {
            Modify(score);
        }
    }
}
