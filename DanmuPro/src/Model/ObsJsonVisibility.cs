/*
 * Builds the single-entry "visibility" message that targets one item by guid, with the visibility
 * value passed as free text. count is fixed at 1 to match the one list entry.
 */
namespace DanmuPro.Model
{
    public class ObsJsonVisibility
    {
        public string type { get; set; }
        public int count { get; set; }
        public System.Collections.Generic.List<ObsJsonVisibilityConfig> list { get; set; }

        public ObsJsonVisibility(string visibilityGuid, string visibilityType)
        {
            this.type = ObsJsonModel.Type.visibility.ToString();
            this.count = 1;
            list = new System.Collections.Generic.List<ObsJsonVisibilityConfig>();

            ObsJsonVisibilityConfig data = new ObsJsonVisibilityConfig
            {
                guid = visibilityGuid,
                visibility = visibilityType
            };

            list.Add(data);

        }
        /// <summary>
        /// Both values are stored exactly as passed to the constructor.
        /// </summary>
        public class ObsJsonVisibilityConfig
        {
            public string guid { get; set; }
            public string visibility { get; set; }
        }
    }
}
