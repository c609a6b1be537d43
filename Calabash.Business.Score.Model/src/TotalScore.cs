/*
 * Total score whose starting value is set through Modify, stamping the time.
 */
namespace Calabash.Business.Score.Model
{
    /// <summary>
    /// 总积分
    /// </summary>
    public class TotalScore : ScoreImp
    {
        public TotalScore(decimal score = 0)
        {
            Modify(score);
        }
    }
}
