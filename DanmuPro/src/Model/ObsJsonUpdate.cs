/*
 * Defines the update message and the payload types it can carry. ObsJsonUpdate holds a type name,
 * one ObsMessage in data and an ObsJsonList in update. ObsInfo, ObsDanmu and ObsGift all extend
 * ObsMessage, so any of them can be stored in data.
 */
namespace DanmuPro.Model
{
    public class ObsJsonUpdate
    {
        /// <summary>
        /// Only sets type from the enum name, e.g. Type.danmu becomes "danmu". data and update
        /// start as fresh objects from their field initializers.
        /// </summary>
        public ObsJsonUpdate(ObsJsonModel.Type type)
        {
            this.type = type.ToString();
        }
        public string type = string.Empty;
        /// <summary>
        /// Declared as the base type, so it can hold an ObsInfo, ObsDanmu or ObsGift, since each
        /// derives from ObsMessage.
        /// </summary>
        public ObsMessage data = new ObsMessage();

        public ObsJsonList update = new ObsJsonList();
    }

    /// <summary>
    /// A text label with a list of icon strings and an integer weight. Used for the role, level,
    /// rankroom, ranklord and vip parts of danmu and gift payloads.
    /// </summary>
    public class ObsIcon
    {
        public string text { get; set; }
        public System.Collections.Generic.List<string> icon { get; set; }
        public int weight { get; set; }
    }
    /// <summary>
    /// Members shared by every payload: two merge strings, plus the disappear seconds, which
    /// default to 0.
    /// </summary>
    public class ObsMessage
    {
        public string merge_rank { get; set; }
        public string merge { get; set; }

        public int disappearSeconds { get; set; }
    }
    /// <summary>
    /// Every figure is carried as a string, so numbers must be formatted before they are stored.
    /// </summary>
    public class ObsInfo : ObsMessage
    {
        public string audi_num { get; set; }
        public string follow_num { get; set; }
        public string gift_score { get; set; }
        public string guard_num { get; set; }
        public string lord_num { get; set; }
        public string fans_num { get; set; }

        public string frame_loss { get; set; }
        public string fps { get; set; }
        public string bitrate { get; set; }

        public string cpurate { get; set; }
        public string memoryrate { get; set; }

        public string startime { get; set; }
        public string time_now { get; set; }
        public string dm_num { get; set; }
        public string gift_num { get; set; }
        public string new_follow { get; set; }
        public string speaker_num { get; set; }
        public string top { get; set; }
    }

    public class ObsDanmu: ObsMessage
    {
        public string user_name { get; set; }
        public string icon { get; set; }
        public ObsIcon role { get; set; }
        public ObsIcon level { get; set; }
        public ObsIcon rankroom { get; set; }
        public ObsIcon ranklord { get; set; }
        public ObsIcon vip { get; set; }
        public string time { get; set; }
        public string content { get; set; }
    }

    public class ObsGift : ObsMessage
    {
        public string user_name { get; set; }
        public string icon { get; set; }
        public ObsIcon role { get; set; }
        public ObsIcon level { get; set; }
        public ObsIcon rankroom { get; set; }
        public ObsIcon ranklord { get; set; }
        public ObsIcon vip { get; set; }
        public string time { get; set; }
        public string gift_id { get; set; }
        public string gift_name { get; set; }
        /// <summary>
        /// Unlike the other payload values, gift_number and gift_combo are ints, while price stays
        /// a string.
        /// </summary>
        public int gift_number { get; set; }
        public int gift_combo { get; set; }
        public string price { get; set; }
        public bool is_free { get; set; }
    }
}
