using Calabash.AccountCentre.BLL;
using Calabash.Business.Score.Command.Args;
using Calabash.Business.Score.Model;
using Calabash.Business.Score.Request;
using Calabash.Business.Score.Response;
using Calabash.Business.Score.Response.Model;
using Calabash.Tests.Foundation;
using Calabash.Tools.Model.Protocol;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;
using static Calabash.Tests.AccountFramework.AccountService;

namespace Calabash.Tests.AccountFramework
{
    /// <summary>
    /// A1-A13 against the running service, through a TCP client sending what DanmuPro's
    /// SignInIpcBLL sends.
    /// </summary>
    public class AccountJobTests : IClassFixture<AccountService>
    {
        private readonly AccountService service;

        public AccountJobTests(AccountService service)
        {
            this.service = service;
        }

        private static SignInFactor SignIn(UniqueRoom room, string fansId, decimal consume, SignInOrigin origin = SignInOrigin.Base)
        {
            return new SignInFactor { PluginId = "1001", Anchor = AnchorOf(room), Fans = new Fans(fansId).Rename("Fan " + fansId), Origin = origin, Consume = consume };
        }

        private static UserChangedResponse UserChanged(TestClient client, UniqueRoom room)
        {
            return Ask<UserChangedResponse>(client, new UserChangedFactor { Anchor = AnchorOf(room), Token = "token-" + room.RoomName });
        }

        private static bool WaitFor(Func<bool> done, int seconds)
        {
            for (int i = 0; i < seconds * 10; i++, Thread.Sleep(100))
                if (done()) return true;
            return false;
        }

        /// <summary>Whether the upload check host was asked about the room, with the given gid or any.</summary>
        private bool UploadChecked(UniqueRoom room, string gid = null)
        {
            return service.HostRequests().Select(r => new { r, gid = Regex.Match(r, "gid=([^&]*)").Groups[1].Value })
                .Any(x => (gid == null || x.gid == gid) && x.r.EndsWith("&tag=" + DataUploadBLL.GetTag(x.gid, room.PlatformId, room.RoomName)));
        }

        [Fact]
        public void A1_StartsAndPrintsVersion()
        {
            Assert.True(WaitFor(() => service.Output.ToString().Contains("服务启动成功"), 10));
            Assert.Contains("Calabash Business Framework v.1.1.3", service.Output.ToString());
        }

        [Fact]
        public void A2_HeartbeatAnswersOK()
        {
            using (var client = service.Connect())
                Assert.Equal(IPCResponseCode.OK, Ask<SignInHeartbeatResponse>(client, new Heartbeat()).ResponseCode);
        }

        [Fact]
        public void A3_SignInScoresTheFanAndSavesTheRoomFile()
        {
            var room = NewRoom();
            using (var client = service.Connect())
            {
                var account = Ask<SignInResponse>(client, SignIn(room, "f1", 5)).ScoreAccount;
                Assert.Equal(5, account.TotalScore.Value);
                Assert.Equal(1, account.SignInScore.SeriesSignIn.SeriesDays);
            }
            string files = string.Concat(Directory.GetFiles(service.RoomFolder(room), "*.Json").Select(File.ReadAllText));
            Assert.Contains("Fan f1", files);
        }

        [Fact]
        public void A4_BulkSignInAnswersEachFactor()
        {
            var room = NewRoom();
            var list = new List<SignInFactor> { SignIn(room, "b1", 2), SignIn(room, "b2", 3) };
            list.ForEach(f => f.BusinessId = Guid.NewGuid().ToString("N"));
            using (var client = service.Connect())
            {
                client.Send(new SignInImportFactor { BusinessId = "bulk", SignInFactorList = list });
                var replies = new[] { Next<SignInResponse>(client), Next<SignInResponse>(client) };
                Assert.Equal(new[] { 2m, 3m }, replies.OrderBy(r => r.ScoreAccount.TotalScore.Value).Select(r => r.ScoreAccount.TotalScore.Value));
            }
        }

        [Fact]
        public void A5_ScoreQueryReturnsTheAccount()
        {
            var room = NewRoom();
            using (var client = service.Connect())
            {
                Ask<SignInResponse>(client, SignIn(room, "q1", 7));
                var reply = Ask<ScoreQueryResponse>(client, new ScoreQueryFactor { UniqueRoom = room, Fans = new Fans("q1").Rename("Fan q1") });
                Assert.Equal(7, reply.ScoreAccount.TotalScore.Value);
            }
        }

        [Fact]
        public void A6_SignInDateAnswersForAKnownRoom()
        {
            var room = NewRoom();
            using (var client = service.Connect())
            {
                UserChanged(client, room);
                Assert.Equal(IPCResponseCode.OK, Ask<SignInDateResponse>(client, new SignInDateFactor { UniqueRoom = room }).ResponseCode);
            }
        }

        [Fact]
        public void A7_UserChangedLoadsTheRoomScoreFiles()
        {
            var room = NewRoom();
            var cell = new ScoreCell { Anchor = AnchorOf(room) };
            cell.AddFans(new Fans("saved").Rename("Fan saved"));
            cell.FansAccounts.Single().TotalScore.Modify(42);
            Directory.CreateDirectory(service.RoomFolder(room));
            File.WriteAllText(Path.Combine(service.RoomFolder(room), "3.Json"), cell.ToJson(cell));
            using (var client = service.Connect())
            {
                Assert.Equal(IPCResponseCode.OK, UserChanged(client, room).ResponseCode);
                var reply = Ask<ScoreQueryResponse>(client, new ScoreQueryFactor { UniqueRoom = room, Fans = new Fans("saved").Rename("Fan saved") });
                Assert.Equal(42, reply.ScoreAccount.TotalScore.Value);
            }
            Assert.Equal(10, Directory.GetFiles(service.RoomFolder(room), "*.Json").Length);
        }

        [Fact]
        public void A8_SeriesSignListAddsItsBonusOnTheMatchingDay()
        {
            var room = NewRoom();
            var factor = new SeriesSignListFactor { UniqueRoom = room, isSeries = true };
            factor.SeriesSignList.Add(new SeriesSignCellFactor { Days = 1, Score = 3 });
            using (var client = service.Connect())
            {
                Assert.Equal(IPCResponseCode.OK, Ask<SeriesSignListResponse>(client, factor).ResponseCode);
                Assert.Equal(8, Ask<SignInResponse>(client, SignIn(room, "s1", 5)).ScoreAccount.TotalScore.Value);
            }
        }

        [Fact]
        public void A9_ManagementPageSearchAndTodayHistory()
        {
            var room = NewRoom();
            using (var client = service.Connect())
            {
                Ask<SignInResponse>(client, SignIn(room, "m1", 1));
                Ask<SignInResponse>(client, SignIn(room, "m2", 9));
                Ask<SignInResponse>(client, SignIn(room, "m2", 4, SignInOrigin.PayGift));
                var page = Ask<SignInManagementResponse>(client, new SignInManagementRequest { UniqueRoom = room, index = 1 }).SignInScoreManagement;
                Assert.Equal(2, page.ElementNum);
                var first = page.Elements.Single(e => e.Rank == 1);
                Assert.Equal(new object[] { "m2", 13m, 4m }, new object[] { first.Id, first.TotalScore, first.GiftScore });
                var found = Ask<SignInSearchResponse>(client, new SignInSearchRequest { UniqueRoom = room, fans = new Fans("").Rename("m1") }).signInScoreManagementCell;
                Assert.Equal("m1", found.Elements.Single().Id);
                var history = Ask<SignInHistoryResponse>(client, new SignInHistoryRequest { UniqueRoom = room }).HistoryList;
                Assert.Equal(new[] { 1m, 9m }, history.SignInScoreAccounts.Select(a => a.SignInScore.Value).OrderBy(v => v));
            }
        }

        [Fact]
        public void A10_PluginIdIsRepeatOnSecondCheck()
        {
            string id = Guid.NewGuid().ToString("N");
            using (var client = service.Connect())
            {
                Assert.False(Ask<PluginsIdResponse>(client, new PluginsIdRequest { PluginId = id }).IsRepeat);
                Assert.True(Ask<PluginsIdResponse>(client, new PluginsIdRequest { PluginId = id }).IsRepeat);
            }
        }

        [Fact]
        public void A11_ExportThenImportWithConfirm()
        {
            var room = NewRoom();
            using (var client = service.Connect())
            {
                Ask<SignInResponse>(client, SignIn(room, "e1", 6));
                var export = Ask<ScoreExportResponse>(client, new ScoreExportRequest { UniqueRoom = room });
                Assert.True(export.CanExport);
                Assert.True(File.Exists(Path.Combine(export.Path, "time.txt")));

                // Importing its own backup conflicts; the second, confirmed request overwrites.
                var import = new ScoreImportRequest { UniqueRoom = room, UserId = "a", Path = export.Path };
                var first = Ask<ScoreImportResponse>(client, import);
                Assert.True(first.IsConflict && !first.IsSuccess && first.backupTime != "");
                import.IsSecondConfirm = import.IsConfirm = true;
                var second = Ask<ScoreImportResponse>(client, import);
                Assert.True(second.IsSuccess && second.IsSecond);
            }
        }

        [Fact]
        public void A12_UserChangedCopiesTheRoomForUploadAndStartsDataUpload()
        {
            var room = NewRoom();
            using (var client = service.Connect())
            {
                Ask<SignInResponse>(client, SignIn(room, "u1", 1));
                UserChanged(client, room);
            }
            string memory = Path.Combine(service.Temp, "Data2SH");
            string record = null;
            Assert.True(WaitFor(() => File.Exists(memory) && (record = Encoding.Unicode.GetString(File.ReadAllBytes(memory)).Split('\0')[0]).Contains(room.RoomName), 20));
            string[] fields = record.Split('|');
            Assert.Equal(new[] { "Anchor " + room.RoomName, "a-" + room.RoomName, "Douyu", room.RoomName, "token-" + room.RoomName }, fields.Take(4).Concat(fields.Skip(5).Take(1)));
            // The record ends with the gid the upload was checked with: DataUpload tags its upload with it.
            Assert.True(UploadChecked(room, fields[6]));
            Assert.Contains("Fan u1", File.ReadAllText(Directory.GetFiles(Path.Combine(service.AppData, "CopyData", fields[4])).Single()));
            Assert.True(WaitFor(() => File.Exists(Path.Combine(service.Dir, "DataUpload", "started.txt")), 10));
        }

        [Fact]
        public void A12_UserChangedToAnEmptyRoomChecksThatRoomForUpload()
        {
            var room = NewRoom();
            using (var client = service.Connect())
            {
                UserChanged(client, NewRoom());
                UserChanged(client, room);
            }
            Assert.True(WaitFor(() => UploadChecked(room), 20));
        }

        [Fact]
        public void A13_LogLinesRollToTheNextFileAtFiveMegabytes()
        {
            string folder = Path.Combine(service.AppData, "Log", DateTime.Now.ToString("yyyyMMdd"));
            Func<string, string> logWith = text => Directory.Exists(folder) ? Directory.GetFiles(folder).OrderBy(f => f).FirstOrDefault(f => File.ReadAllText(f).Contains(text)) : null;
            var room = NewRoom();
            using (var client = service.Connect())
            {
                Ask<SignInResponse>(client, SignIn(room, "l1", 1));
                string log = null;
                Assert.True(WaitFor(() => (log = logWith(room.RoomName)) != null, 20));
                using (var file = new FileStream(log, FileMode.Open)) file.SetLength(5 * 1024 * 1024);
                var next = NewRoom();
                Ask<SignInResponse>(client, SignIn(next, "l2", 1));
                string nextLog = null;
                Assert.True(WaitFor(() => (nextLog = logWith(next.RoomName)) != null, 20));
                Assert.Equal(int.Parse(log.Substring(log.Length - 7, 3)) + 1, int.Parse(nextLog.Substring(nextLog.Length - 7, 3)));
                File.Delete(log);
            }
        }

        [Fact]
        public void Rule_AFailedSignInStopsNoLaterOne()
        {
            var room = NewRoom();
            using (var client = service.Connect())
            {
                var bad = new SignInFactor { PluginId = "1001", Anchor = AnchorOf(room), Fans = new Fans(), Consume = 1 };
                Assert.Equal(IPCResponseCode.UNKOWN_ERR, Ask<SignInResponse>(client, bad).ResponseCode);
                Assert.Equal(5, Ask<SignInResponse>(client, SignIn(room, "n1", 5)).ScoreAccount.TotalScore.Value);
            }
        }

        [Fact]
        public void Rule_EnteringANewRoomKeepsTodaysSignInsOfTheOthers()
        {
            var room = NewRoom();
            using (var client = service.Connect())
            {
                Ask<SignInResponse>(client, SignIn(room, "d1", 5));
                // A room never signed in to makes the day trigger fire on its next tick.
                UserChanged(client, NewRoom());
                Thread.Sleep(2500);
                UserChanged(client, room);
                Assert.Equal(5, Ask<SignInResponse>(client, SignIn(room, "d1", 5)).ScoreAccount.TotalScore.Value);
            }
        }

        [Fact]
        public void Rule_ImportMergesNewFansAndOverwritesOnConfirm()
        {
            var room = NewRoom();
            var other = NewRoom();
            Func<TestClient, int> count = c => Ask<SignInManagementResponse>(c, new SignInManagementRequest { UniqueRoom = room, index = 1 }).SignInScoreManagement.ElementNum;
            using (var client = service.Connect())
            {
                Ask<SignInResponse>(client, SignIn(room, "own", 1));
                Ask<SignInResponse>(client, SignIn(other, "imported", 1));
                string backup = Ask<ScoreExportResponse>(client, new ScoreExportRequest { UniqueRoom = other }).Path;
                var import = new ScoreImportRequest { UniqueRoom = room, Path = backup };
                Assert.False(Ask<ScoreImportResponse>(client, import).IsConflict);
                Assert.Equal(2, count(client));
                Assert.True(Ask<ScoreImportResponse>(client, import).IsConflict);
                import.IsSecondConfirm = import.IsConfirm = true;
                Ask<ScoreImportResponse>(client, import);
                Assert.Equal(1, count(client));
            }
        }

        [Fact]
        public void Rule_ImportIntoARoomNotLoadedReachesItsScoreFiles()
        {
            var merged = NewRoom();
            var covered = NewRoom();
            var other = NewRoom();
            Func<TestClient, UniqueRoom, int> count = (c, r) => Ask<SignInManagementResponse>(c, new SignInManagementRequest { UniqueRoom = r, index = 1 }).SignInScoreManagement.ElementNum;
            using (var client = service.Connect())
            {
                Ask<SignInResponse>(client, SignIn(other, "imported", 1));
                string backup = Ask<ScoreExportResponse>(client, new ScoreExportRequest { UniqueRoom = other }).Path;
                var merge = new ScoreImportRequest { UniqueRoom = merged, Path = backup };
                Assert.True(Ask<ScoreImportResponse>(client, merge).IsSuccess);
                Assert.Equal(1, count(client, merged));
                var cover = new ScoreImportRequest { UniqueRoom = covered, Path = backup, IsSecondConfirm = true, IsConfirm = true };
                Assert.True(Ask<ScoreImportResponse>(client, cover).IsSuccess);
                Assert.Equal(1, count(client, covered));

                // The fan already in a saved file of a room not loaded is a conflict.
                var saved = NewRoom();
                var cell = new ScoreCell { Anchor = AnchorOf(saved) };
                cell.AddFans(new Fans("imported").Rename("Fan imported"));
                string file = Directory.GetFiles(backup, "*.Json").Single(f => File.ReadAllText(f).Contains("Fan imported"));
                Directory.CreateDirectory(service.RoomFolder(saved));
                File.WriteAllText(Path.Combine(service.RoomFolder(saved), Path.GetFileName(file)), cell.ToJson(cell));
                Assert.True(Ask<ScoreImportResponse>(client, new ScoreImportRequest { UniqueRoom = saved, Path = backup }).IsConflict);
            }
            foreach (var room in new[] { merged, covered })
                Assert.Contains("Fan imported", string.Concat(Directory.GetFiles(service.RoomFolder(room), "*.Json").Select(File.ReadAllText)));
        }

        [Fact]
        public void Rule_UserChangedIsAnsweredOnce()
        {
            using (var client = service.Connect())
            {
                Assert.Equal(IPCResponseCode.OK, UserChanged(client, NewRoom()).ResponseCode);
                client.ReceiveTimeout = 2000;
                Assert.ThrowsAny<IOException>(() => Next<UserChangedResponse>(client));
            }
        }
    }
}
