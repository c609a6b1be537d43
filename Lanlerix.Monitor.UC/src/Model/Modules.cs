/*
 * Wraps a list of ModuleCell entries as one JSON-serializable object.
 */
using System.Collections.Generic;
using Calabash.Tools.Model.Serialize;

namespace Lanlerix.Monitor.UC.Model
{
    internal class Modules : JsonSerialize
    {
        public IList<ModuleCell> ModuleList { get; set; }
    }
}
