using Calabash.Dialog.Model;
using Calabash.Tools.Model.Protocol;
using Xunit;

namespace Calabash.Tests.Dialog
{
    public class RoomHistoryTests
    {
        [Fact]
        public void AddKeepsTheNewestLastAndDropsTheOldestBeyondMax()
        {
            var history = new PlatformHistory { Max = 2 };
            history.Add(new UniqueRoom("Huya", "100"));
            history.Add(new UniqueRoom("Huya", "200"));
            history.Add(new UniqueRoom("Huya", "100"));
            history.Add(new UniqueRoom("Huya", "300"));

            // Re-adding 100 moves it last ([200, 100]); adding 300 makes three, over Max 2, so
            // 200, the oldest, is dropped.
            Assert.Equal(new[] { "100", "300" }, history.History["Huya"].RoomList);
            Assert.Equal("300", history.History["Huya"].LastRoomName());
        }
    }
}
