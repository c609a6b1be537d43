/*
 * Prepares a score JSON file and turns incoming JSON messages into typed request and response
 * objects. InitScoreJsonFile creates the file only when Settings holds no stored path, then
 * records the new path there. Each converter first parses the text as a JObject just to read its
 * Type field, then deserializes the full message again into the class that Type selects. Empty
 * input, non-object JSON, an unknown Type or any exception during parsing all give null.
 */
using System;
using System.IO;

using Calabash.Business.Score.Command.Args;
using Calabash.Business.Score.Request;
using Calabash.Business.Score.Response;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using CalabashTools;


namespace DanmuPro.BLL
{
    internal class ScoreBLL
    {

        #region 积分数据文件

        /// <summary>
        /// initialize json file of sign-in score
        /// </summary>
        /// <returns></returns>
        internal static bool InitScoreJsonFile(Settings settings)
        {
            //
            bool isJsonFileCreated = false;
            //1.read setting
            string filePath = settings.FindSignInScorePath();
            //
            string APP_SCORE_START = "score_";
            //
            string guid = AppBLL.GetGuidPrefix();
            // The file name is built as "score_" + GetGuidPrefix() + ".json"; with a prefix "ab12"
            // the file would be score_ab12.json.
            string APP_SCORE_END = ".json";
            //
            string APP_SCORE_FILE_NAME = string.Concat(APP_SCORE_START, guid, APP_SCORE_END);

            //previous empty score json file
            string folder = Path.Combine(DirectoryBLL.ApplicationDataDirectory,
                                Encrypt.TEXT("Calabash"),
                                Encrypt.TEXT("DanmuPro"));
            //if filePath is null or empty, delete previous files and create a new one
            if(string.IsNullOrEmpty(filePath))
            {
                // This branch runs only when no path is stored. Earlier files in the folder that
                // DeleteFileByName matches for the score name are removed before the folder is
                // ensured and the new file is created.
                FileIO.DeleteFileByName(folder,Encrypt.TEXT("score"));
                //create dir
                DirectoryBLL.CreateFolder(folder,FileAttributes.Normal);
                //
                filePath = Path.Combine(folder, Encrypt.TEXT(APP_SCORE_FILE_NAME));
                //
                FileIO.CreateFile(filePath);
                //
                if(settings!=null)
                {
                    // Saving the path makes the next call find it and return false without
                    // touching any files.
                    settings.SaveSignInScorePath(filePath);
                }
                //
                isJsonFileCreated = true;
            }

            // Returns true only when the file was created in this call. Any non-empty stored path
            // returns false, even if its file no longer exists.
            return isJsonFileCreated;
        }
        #endregion


        /// <summary>
        /// Type is matched exactly. Two wire names differ from their class names:
        /// "HeartbeatRequest" builds a Heartbeat and "SignInScoreManagement" builds a
        /// SignInManagementRequest.
        /// </summary>
        internal static IRequest ConverMsgToRequest(string msg)
        {
            //
            if (string.IsNullOrEmpty(msg))
            {
                return null;
            }
            //
            try
            { 
                //
                JObject jobject = JsonConvert.DeserializeObject(msg) as JObject;

                // Non-object JSON, such as an array or a bare value, becomes null through the cast
                // and is rejected here.
                if (jobject == null)
                {
                    return null;
                }

                //
                string typeCMD = jobject["Type"] == null ? "" : jobject["Type"].ToString();

                // An unknown or missing Type matches no case, so this null is what gets returned.
                IRequest request = null;

                switch (typeCMD)
                {
                    case "SignInDateFactor":
                    {
                        // The whole message, including its Type field, is deserialized a second
                        // time into the concrete class.
                        request = SerializeJson<SignInDateFactor>.Instance(msg);
                        break;
                    }
                    case "SignInFactor":
                    {
                        request = SerializeJson<SignInFactor>.Instance(msg);
                        break;
                    }
                    case "HeartbeatRequest":
                    {
                        request = SerializeJson<Heartbeat>.Instance(msg);
                        break;
                    }
                    case "UserChangedFactor":
                    {
                        request = SerializeJson<UserChangedFactor>.Instance(msg);
                        break;
                    }
                    case "SeriesSignListFactor":
                    {
                        request = SerializeJson<SeriesSignListFactor>.Instance(msg);
                        break;
                    }
                    case "SignInScoreManagement":
                    {
                        request = SerializeJson<SignInManagementRequest>.Instance(msg);
                        break;
                    }
                    case "SignInSearchRequest":
                    {
                        request = SerializeJson<SignInSearchRequest>.Instance(msg);
                        break;
                    }
                }

                return request;

            }
            catch (Exception)
            {
                // Malformed JSON and failures inside SerializeJson end up here as null, the same
                // result as empty input.
                return null;
            }
        }

        /// <summary>
        /// Works like ConverMsgToRequest but for responses. Matching is exact, so the heartbeat
        /// reply is recognised only when Type is "SignInHeartReponse" as written below.
        /// </summary>
        internal static IResponse ConvertMsgToResponse(string msg)
        {
            //
            if (string.IsNullOrEmpty(msg))
            {
                return null;
            }
            try
            {
                JObject jobject = JsonConvert.DeserializeObject(msg) as JObject;
                //
                if (jobject == null)
                {
                    return null;
                }
                //
                string typeCMD = jobject["Type"] == null ? "" : jobject["Type"].ToString();
                //
                IResponse response = null;
                //
                switch (typeCMD)
                {
                    case "SignInDateResponse":
                    {
                            response = SerializeJson<SignInDateResponse>.Instance(msg);
                            break;
                    }
                    case "SignInResponse":
                    {
                        response = SerializeJson<SignInResponse>.Instance(msg);
                        break;
                    }
                    case "SignInHeartReponse":
                    {
                            response = SerializeJson<SignInHeartbeatResponse>.Instance(msg);
                            break;
                    }
                    case "UserChangedResponse":
                    {
                            response = SerializeJson<UserChangedResponse>.Instance(msg);
                            break;
                    }
                    case "SeriesSignListResponse":
                    {
                            response = SerializeJson<SeriesSignListResponse>.Instance(msg);
                            break;
                    }
                    case "SignInScoreManagementResponse":
                    {
                            response = SerializeJson<SignInManagementResponse>.Instance(msg);
                            break;
                    }
                    case "SignInSearchResponse":
                    {
                            response = SerializeJson<SignInSearchResponse>.Instance(msg);
                            break;
                    }
                }

                // Null here means the Type named no known response.
                return response;
            }
            catch (Exception)
            {
                // Parse or deserialization errors are swallowed, and the caller only sees null.
                return null;
            }
        }
    }
}
