/*
 * Builds the single-entry message of type "change_t", which names one target by guid and the
 * templet to switch it to. count is fixed at 1 to match the one list entry.
 */
namespace DanmuPro.Model
{
    public class ObsJsonChange
    {
        public string type { get; set; }
        public int count { get; set; }
        public System.Collections.Generic.List<ObsJsonChangeConfig> list { get; set; }

        public ObsJsonChange(string changeGuid, string changeTemplet)
        {
            this.type = ObsJsonModel.Type.change_t.ToString();
            this.count = 1;
            list = new System.Collections.Generic.List<ObsJsonChangeConfig>();

            ObsJsonChangeConfig data = new ObsJsonChangeConfig
            {
                guid = changeGuid,
                templet = changeTemplet
            };

            list.Add(data);

        }

        public class ObsJsonChangeConfig
        {
            /// <summary>
            /// The constructor never sets this, so it stays null unless assigned afterwards.
            /// </summary>
            public string framework { get; set; }
            public string guid { get; set; }
            public string templet { get; set; }
        }
    }
}
