/*
 * Holds the list of UpdateCell entries carried inside an update response.
 */
using System.Collections.Generic;
using Calabash.Serializer;

namespace Lanlerix.Monitor.UC.Model
{
    class UpdateContent : JsonSerialize
    {
        public IList<UpdateCell> List { get; set; }
    }
}
