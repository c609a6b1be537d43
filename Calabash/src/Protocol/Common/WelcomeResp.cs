/*
 * Common response whose data field starts at 4096 and stays so when the JSON omits it.
 */
using System;

namespace Calabash.Protocol.Common
{
    public class WelcomeResp : CommonRespMessage
    {
        public UInt16 data = 4096;
    }
}
