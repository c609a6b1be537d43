/*
 * JSON-serializable holder for two integers, pCurrency and rmb.
 */
using Calabash.Serializer;

namespace DanmuPro.Model
{
    public class ExRateModel : JsonSerialize
    {
        public int pCurrency { get; set; }
        public int rmb { get; set; }
    }

}
