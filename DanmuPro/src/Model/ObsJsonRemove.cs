/*
 * Builds the single-entry "remove" message that names one item by guid. count is fixed at 1 to
 * match the one list entry.
 */
using System;

namespace DanmuPro.Model
{
    public class ObsJsonRemove
    {
        public string type { get; set; }
        public int count { get; set; }
        public System.Collections.Generic.List<ObsJsonRemoveConfig> list { get; set; }

        public ObsJsonRemove(string removeGuid)
        {
            this.type = ObsJsonModel.Type.remove.ToString();
            this.count = 1;
            list = new System.Collections.Generic.List<ObsJsonRemoveConfig>();

            ObsJsonRemoveConfig data = new ObsJsonRemoveConfig
            {
                guid = removeGuid
            };

            list.Add(data);

        }
        /// <summary>
        /// Holds only the guid. The constructor stores whatever string it is given, null included.
        /// </summary>
        public class ObsJsonRemoveConfig
        {
            public string guid { get; set; }
        }
    }
}
