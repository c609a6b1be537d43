/*
 * Looks up gift and join-effect entries in the lists held by the ClientProxy singleton, and
 * formats gift score values for display. Each lookup reads the current lists on every call, so
 * results follow whatever ClientProxy holds at that moment. A miss yields null or an empty string
 * rather than an exception. Score formatting branches on ClientProxy's PlatformId: for one
 * platform it appends or scales by unit strings from Encrypt.TEXT, and otherwise it leaves the
 * value as it is or hands it to PlatformBLL.
 */
using Calabash.Platform.Model;
using CalabashTools;
using DanmuPro.Distribute;
using System.Collections.Generic;

namespace DanmuPro.BLL
{
    internal class GiftBLL
    {
        internal static Gift GetGiftById(string giftId)
        {
            // The platform gift list is searched first, then the room gift list.
            List<Gift> loginRoomGiftList = ClientProxy.Instance().RoomGiftList;
            List<Gift> loginPlatformGiftList = ClientProxy.Instance().PlatformGiftList;
            // Both lists are copied into one so a single pass covers them, and a null source list
            // is skipped. Because platform entries come first, an id present in both lists
            // resolves to the platform gift.
            List<Gift> giftlist = new List<Gift>();
            if (loginPlatformGiftList != null) { giftlist.AddRange(loginPlatformGiftList); }
            if (loginRoomGiftList != null) { giftlist.AddRange(loginRoomGiftList); }
            if (giftlist == null || giftlist.Count == 0)
            {
                return null;
            }
            foreach (Gift g in giftlist)
            {
                // Matching uses Id.Equals, so a null giftId finds nothing and the method returns
                // null.
                if (g.Id.Equals(giftId))
                {
                    return g;
                }
            }
            return null;
        }

        internal static string GetJoinActionName(string actionId)
        {
            string result = string.Empty;
            List<Calabash.Platform.Model.Action> joinActionList = ClientProxy.Instance().JoinActionList;
            // Returns string.Empty when the list is null, empty or has no matching id; the first
            // match wins.
            if (joinActionList != null && joinActionList.Count != 0)
            {
                foreach (Calabash.Platform.Model.Action action in joinActionList)
                {
                    if (action.Id.Equals(actionId))
                    {
                        result = action.Name;
                        break;
                    }
                }
            }
            return result;
        }

        internal static string GetJoinTransportName(string transportId)
        {
            string result = string.Empty;
            // This is the same lookup as GetJoinActionName, but over JoinTransportList, which also
            // holds Action items.
            List<Calabash.Platform.Model.Action> joinTransportList = ClientProxy.Instance().JoinTransportList;
            if (joinTransportList != null && joinTransportList.Count != 0)
            {
                foreach (Calabash.Platform.Model.Action transport in joinTransportList)
                {
                    if (transport.Id.Equals(transportId))
                    {
                        result = transport.Name;
                        break;
                    }
                }
            }
            return result;
        }

        internal static string GetGiftScoreDetailValue(string scoceValue)
        {
            string unit = string.Empty;
            // A unit is appended only when PlatformId equals this Encrypt.TEXT value; on any other
            // platform the score passes through unchanged.
            if (ClientProxy.Instance().PlatformId.Equals(Encrypt.TEXT("Panda")))
            {
                unit = Encrypt.TEXT("mm");
            }
            return scoceValue + unit;
        }

        internal static string GetGiftScoreSmartValue(string scoreValue)
        {
            var unit = string.Empty;
            if (ClientProxy.Instance().PlatformId.Equals(Encrypt.TEXT("Panda")))
            {
                string giftScore = PlatformBLL.GetGiftNumber(scoreValue);
                // When giftScore fails to parse, d stays 0 and the result is "0" followed by the
                // smallest unit.
                decimal d; d = 0m; decimal.TryParse(giftScore, out d);

                // The thresholds are strict. 2,500,000 gives "2.50" with the largest unit, but
                // exactly 1,000,000 gives 1 here, falls to the next branch and prints "1,000.00"
                // with the middle unit. N2 uses the current culture's separators.
                if (d / 1000000 > 1)
                {
                    unit = Encrypt.TEXT("km");
                    return string.Format("{0:N2}", (d / 1000000)) + unit;
                }
                else if (d / 1000 > 1)
                {
                    unit = Encrypt.TEXT("m");
                    return string.Format("{0:N2}", (d / 1000)) + unit;
                }
                else
                {
                    unit = Encrypt.TEXT("mm");
                    return d.ToString() + unit;
                }
            }

            // Every other platform gets PlatformBLL.SmartExpression applied to the raw value.
            return PlatformBLL.SmartExpression(scoreValue);
        }
    }
}
