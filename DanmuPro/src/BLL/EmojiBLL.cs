/*
 * Matches chat text against two emoji sources: a local list loaded once from the JSON file at
 * DanmuConfig.EMOJI_PATH, and the platform face list held by ClientProxy.Instance().
 * GetExistEmojiList collects the entries whose tags occur in a message. ConvertFaceToText replaces
 * platform face tags with a bracketed form of their display text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calabash.Platform.Model;
using CalabashTools;
using DanmuPro.Conf;
using DanmuPro.BLL;
using DanmuPro.Distribute;
using DanmuPro.Model;

namespace DanmuPro.BLL
{
    /// <summary>
    /// 小表情业务逻辑类
    /// </summary>
    public class EmojiBLL
    {
        /// <summary>
        /// Returns null, not an empty list, for a null or empty message. Tags match by substring,
        /// local entries come first, and a tag present in both sources yields two entries.
        /// </summary>
        public static List<EmojiModel> GetExistEmojiList(string message)
        {
            if (string.IsNullOrEmpty(message))
            {
                return null;
            }
            List<EmojiModel> eList = new List<EmojiModel>();
            for (int i = 0; i < emojiList.Count; i++)
            {
                EmojiModel eModel = emojiList[i];
                if (message.Contains(eModel.Tag))
                {
                    eList.Add(eModel);
                }
            }
            List<Face> fList = ClientProxy.Instance().PlatformFaceList;
            if (fList != null && fList.Count > 0)
            {
                for (int i = 0; i < fList.Count; i++)
                {
                    Face face = fList[i];
                    if (message.Contains(face.Tag) && face.Images != null && face.Images.Count > 0)
                    {
                        EmojiModel eModel = new EmojiModel();
                        eModel.Tag = face.Tag;
                        string physicalPath = face.Images[0].PhysicalPath;
                        string originUrl = face.Images[0].Url;
                        // Uses the first image's local copy when its path is set and the file
                        // exists, and otherwise its URL. Either way the model is marked as
                        // absolute.
                        eModel.Url = !string.IsNullOrEmpty(physicalPath) && FileIO.ExistFile(physicalPath) ? physicalPath : originUrl;
                        eModel.IsAbsolutePath = true;
                        eList.Add(eModel);
                    }
                }
            }
            return eList;
        }

        /// <summary>
        /// 如果存在平台表情，则把tag替换掉
        /// </summary>
        public static string ConvertFaceToText(string message)
        {
            if (string.IsNullOrEmpty(message))
            {
                return Encrypt.TEXT("");
            }
            List<Face> fList = ClientProxy.Instance().PlatformFaceList;
            if (fList != null && fList.Count > 0)
            {
                for (int i = 0; i < fList.Count; i++)
                {
                    Face face = fList[i];
                    if (message.Contains(face.Tag))
                    {
                        string textTag = string.Format(Encrypt.TEXT("[:{0}]"),face.DisplayText);
                        // Faces are replaced in list order, so each later tag is searched in text
                        // already changed by earlier replacements.
                        message = message.Replace(face.Tag, textTag);
                    }
                }
            }
            return message;
        }

        /// <summary>
        /// 小表情列表
        /// </summary>
        public static List<EmojiModel> emojiList = SerializeJson<List<EmojiModel>>.Instance(FileIO.ReadFromFile(DanmuConfig.EMOJI_PATH, false)).Distinct().ToList();
    }
}
