/*
 * Wraps a List of RespContentItem entries; nothing here creates the list, so it stays null until
 * set.
 */
using Calabash.Tools.Model.Serialize;
using CalabashTools;
using System.Collections.Generic;

namespace Calabash.Tools.Model.Server
{
    public class RespContent : JsonSerialize
    {
        public List<RespContentItem> List { get; set; }
    }
}
