/*
 * Handler contract that the command classes call: SignInCommand, MusicCommand and QueryCommand
 * each forward their factor to SignIn, Music or Query.
 */
using Calabash.Business.Score.Command.Args;
using Calabash.Business.Score.Model;

namespace Calabash.Business.Score.Command
{
    public interface IScoreCentreHandler : ICentreHandler
    {

        void AddAnchor(Anchor anchor);

        /// <summary>
        /// 提交命令集
        /// </summary>
        void Async();

        void SignIn(SignInFactor factor);

        void Music(MusicFactor factor);

        void Query(ScoreQueryFactor factor);

      
    }
}
