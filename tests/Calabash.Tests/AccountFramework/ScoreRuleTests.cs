using Calabash.AccountCentre;
using Calabash.AccountCentre.Storage;
using Calabash.Business.Score.Command;
using Calabash.Business.Score.Command.Args;
using Calabash.Business.Score.Model;
using Calabash.Business.Score.Response.Model;
using Calabash.Tools.Model.Protocol;
using CalabashTools;
using System;
using System.Threading;
using Xunit;

namespace Calabash.Tests.AccountFramework
{
    /// <summary>
    /// The score rules the sign-in jobs rest on, in the score engine and the score storage.
    /// </summary>
    public class ScoreRuleTests
    {
        [Fact]
        public void ConsecutiveSignInCountsOnlyUnbrokenDays()
        {
            // Built off xunit's context: the engine's BackgroundWorkers never complete.
            ScoreCentre centre = null;
            Thread thread = new Thread(() => centre = ScoreCentre.Instance());
            thread.Start();
            thread.Join();
            UniqueRoom room = AccountService.NewRoom();
            Fans fans = new Fans("c1").Rename("Fan c1");
            SignInFactor factor = new SignInFactor { Anchor = AccountService.AnchorOf(room), Fans = fans, Origin = SignInOrigin.Base, Consume = 5 };
            centre.SignIn(factor);
            ScoreAccount account = centre.FindCacheValue(centre.GetCacheKey(room, fans));
            centre.SignIn(factor);
            Assert.Equal(new[] { 1m, 5m }, new[] { account.SignInScore.SeriesSignIn.SeriesDays, account.TotalScore.Value });

            account.SignInScore.UpdateStamp -= 86400;
            centre.SignIn(factor);
            Assert.Equal(new[] { 2m, 10m }, new[] { account.SignInScore.SeriesSignIn.SeriesDays, account.TotalScore.Value });

            account.SignInScore.UpdateStamp -= 3 * 86400;
            centre.SignIn(factor);
            Assert.Equal(new[] { 1m, 15m }, new[] { account.SignInScore.SeriesSignIn.SeriesDays, account.TotalScore.Value });
        }

        [Fact]
        public void TodayCountSumsTheRoomCellsSignedInToday()
        {
            ScoreStorage storage = ScoreStorage.Instance();
            UniqueRoom room = AccountService.NewRoom();
            Anchor anchor = AccountService.AnchorOf(room);
            anchor.LastSignInStamp = DateTimeBLL.CurrentSecondStamp();
            ScoreCell first = new ScoreCell { Anchor = anchor, fileName = room.RoomName + "-0" };
            ScoreCell second = new ScoreCell { Anchor = anchor, fileName = room.RoomName + "-1" };
            first.AddFans(new Fans("t1"));
            first.AddFans(new Fans("t2"));
            second.AddFans(new Fans("t3"));
            storage.AddScoreCell(first);
            storage.AddScoreCell(second);
            try
            {
                Assert.Equal(3, storage.RefreshTodayNum(new Anchor(room, "other id")));
                anchor.LastSignInStamp -= 2 * 86400;
                Assert.Equal(0, storage.RefreshTodayNum(anchor));
            }
            finally
            {
                storage.Set.Remove(first);
                storage.Set.Remove(second);
            }
        }

        [Fact]
        public void ACommandThatThrowsLeavesNoneOfItsBatchToRunAgain()
        {
            int runs = 0;
            CommandMiddleman middleman = new CommandMiddleman();
            middleman.AddCommand(new Run(() => runs++));
            middleman.AddCommand(new Run(() => { throw new InvalidOperationException(); }));
            Assert.Throws<InvalidOperationException>(() => middleman.SubmitCommands());
            middleman.SubmitCommands();
            Assert.Equal(1, runs);
        }

        private class Run : ICommand
        {
            private readonly Action action;
            public Run(Action action) { this.action = action; }
            public void execute() { action(); }
        }
    }
}
