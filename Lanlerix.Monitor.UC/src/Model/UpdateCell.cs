/*
 * One JSON-serializable update entry: id, name, update flag, URL, directory and a numeric file
 * type.
 */
using Calabash.Serializer;

namespace Lanlerix.Monitor.UC.Model
{
    class UpdateCell : JsonSerialize
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public bool HasUpdate { get; set; }
        public string URL { get; set; }
        public string Dir { get; set; }
        public int FileType { get; set; }
    }
}
