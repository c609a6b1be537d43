/*
 * Plain parameter holder for pid, ids, token, guid and userName that inherits from JsonSerialize.
 */
using Calabash.Serializer;
using System.Collections.Generic;

namespace DanmuPro.Model
{
    public  class TycoonParamsModel: JsonSerialize
    {
        public int pid { get; set; }
        public List<string> ids { get; set; }
        public string token { get; set; }
        public string guid { get; set; }
        public string userName { get; set; }
    }
}
