/*
 * JSON-serializable version record with code, compatibility number and name.
 */
using System;
using Calabash.Tools.Model.Serialize;

namespace Lanlerix.Monitor.UC.Model
{
    class Version : JsonSerialize
    {
        public int Code { get; set; }
        public int Compatible { get; set; }
        public string Name { get; set; }

        /// <summary>
        /// Starts at code 0, compatible 0 and an empty, non-null Name.
        /// </summary>
        internal Version()
        {
            Code = 0;
            Compatible = 0;
            Name = "";
        }
    }
}
