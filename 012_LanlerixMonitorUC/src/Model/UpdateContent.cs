using System.Collections.Generic;
using Lanlerix.Serializer;

namespace Lanlerix.Monitor.UC.Model
{
    class UpdateContent : JsonSerialize
    {
        public IList<UpdateCell> List { get; set; }
    }
}
