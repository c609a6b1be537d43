using System.Collections.Generic;
using CalabashTools;

namespace Calabash.Dialog.Model
{
    /// <summary>
    /// 场景设置（scenes.json）
    /// </summary>
    public class SceneSettingModel
    {
        public List<SceneElement> Scenes { get; set; } = new List<SceneElement>();

        /// <summary>
        /// 输入过的平台与房间号记录
        /// </summary>
        public TypeInRecordModel TypeInRecord { get; set; }

        /// <summary>
        /// 当前选中的场景，没有则为 null
        /// </summary>
        public SceneElement SelectedSceneElement()
        {
            // Find returns the first match, so if several scenes are selected the earliest wins; a
            // null list gives null.
            return Scenes == null ? null : Scenes.Find(s => s.Selected);
        }

        public string SelectedGuid()
        {
            SceneElement se = SelectedSceneElement();
            // Returns an empty string rather than null when nothing is selected, as
            // SelectSceneName does.
            return se == null ? "" : se.Guid;
        }

        public string SelectSceneName()
        {
            SceneElement se = SelectedSceneElement();
            return se == null ? "" : se.Title;
        }

        public string Serialize()
        {
            return SerializeJson<SceneSettingModel>.ConvertJson(this);
        }
    }

    public class TypeInRecordModel
    {
        /// <summary>
        /// The dictionary starts empty, but the TypeInRecord property has no initializer and is
        /// null until set.
        /// </summary>
        public Dictionary<string, List<string>> PlatformAndRoomNumberDic { get; set; } = new Dictionary<string, List<string>>();
    }
}
