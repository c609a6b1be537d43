/*
 * Works out grade levels and grade labels for the platform a client proxy is connected to.
 * GetPlatformGradeList is the common source for the other methods. It returns the proxy's grades
 * sorted by level, or levels 1 to 120 labelled with their own numbers when the proxy has none.
 * GetGrade prefers a configured minimum for the proxy's platform, GetMinGrade takes the lowest
 * listed level, and GetGradeDict thins the list to tier boundaries with short labels.
 */
using Calabash.Platform.Model;
using CalabashTools;
using DanmuPro.Distribute;
using DanmuPro.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DanmuPro.BLL
{
    public class GradeBLL
    {
        /// <summary>
        /// Holds the same eight tier names that GetGradeDict searches for, in the same order.
        /// </summary>
        internal enum GradeText
        {
            青铜,白银,黄金,铂金,钻石,宗师,王者,至尊
        }
        /// <summary>
        /// Returns the Level of the first minLevelList entry whose PlatformId equals the proxy's.
        /// If there is no list, no match, or the match has Level 0, it falls back to the lowest
        /// platform level. Example: [{A,3},{B,7}] with the proxy on B gives 7, and with the proxy
        /// on C gives the first sorted level.
        /// </summary>
        internal static int GetGrade(List<LevelModel> minLevelList, ClientProxy clientProxy)
        {
            if (clientProxy == null)
            {
                return 0;
            }
            List<UserGrade> ugList = GradeBLL.GetPlatformGradeList(clientProxy);
            int grade = 0;
            if ((minLevelList == null) || (minLevelList.Count == 0))
            {
                if ((ugList == null) || (ugList.Count == 0))
                {
                    return 0;
                }
                grade = ugList.First().Level;
            }
            else
            {
                for (int i = 0; i < minLevelList.Count; i++)
                {
                    LevelModel levelModel = minLevelList[i];
                    if (clientProxy.PlatformId.Equals(levelModel.PlatformId))
                    {
                        grade = levelModel.Level;
                        break;
                    }
                }
                // A matched entry whose Level is 0 is treated the same as no match, so the
                // fallback applies.
                if (grade == 0)
                {
                    if ((ugList == null) || (ugList.Count == 0))
                    {
                        return 0;
                    }
                    grade = ugList.First().Level;
                }
            }
            return grade;
        }
        /// <summary>
        /// With no platform grades on the proxy this gives 1, the first level of the generated
        /// list.
        /// </summary>
        internal static int GetMinGrade(ClientProxy clientProxy)
        {
            if (clientProxy == null)
            {
                return 0;
            }
            List<UserGrade> ugList = GradeBLL.GetPlatformGradeList(clientProxy);
            if (ugList == null)
            {
                return 0;
            }
            return ugList.First().Level;
        }
        /// <summary>
        /// Keeps the first entry, then only tier-boundary levels: Level % 5 == 1 for one platform
        /// id and multiples of 5 for the rest. For a duplicate level the earliest entry wins. With
        /// the generated 1 to 120 list, the general rule yields keys 1, 5, 10 … 120 (25 entries),
        /// and the special platform yields 1, 6, 11 … 116 (24 entries).
        /// </summary>
        internal static Dictionary<int, string> GetGradeDict(ClientProxy clientProxy)
        {
            if (clientProxy == null)
            {
                return null;
            }
            List<UserGrade> ugList = GradeBLL.GetPlatformGradeList(clientProxy);
            Dictionary<int, string> gradeDict = new Dictionary<int, string>();
            for (int i = 0; i < ugList.Count; i++)
            {
                UserGrade ug = ugList[i];
                if (clientProxy.PlatformId.Equals(Encrypt.TEXT(@"Panda")))
                {
                    if (gradeDict.ContainsKey(ug.Level))
                    {
                        continue;
                    }
                    if (((ug.Level % 5) != 1) && (i > 0))
                    {
                        continue;
                    }
                }
                else
                {
                    if (gradeDict.ContainsKey(ug.Level))
                    {
                        continue;
                    }
                    if (((ug.Level % 5) != 0) && (i > 0))
                    {
                        continue;
                    }
                }
                // The lowest entry gets a fixed label, but the tier checks below still run on that
                // new text.
                if (i == 0)
                {
                    ug.Text = Encrypt.TEXT(@"无限制");
                }
                
                // A label containing a tier name is cut down to just that name. The checks run in
                // sequence, so a later name in this list overrides an earlier one.
                if (ug.Text.Contains(@"青铜"))
                {
                    ug.Text = Encrypt.TEXT(@"青铜");
                }
                if (ug.Text.Contains(@"白银"))
                {
                    ug.Text = Encrypt.TEXT(@"白银");
                }
                if (ug.Text.Contains(@"黄金"))
                {
                    ug.Text = Encrypt.TEXT(@"黄金");
                }
                if (ug.Text.Contains(@"铂金"))
                {
                    ug.Text = Encrypt.TEXT(@"铂金");
                }
                if (ug.Text.Contains(@"钻石"))
                {
                    ug.Text = Encrypt.TEXT(@"钻石");
                }
                if (ug.Text.Contains(@"宗师"))
                {
                    ug.Text = Encrypt.TEXT(@"宗师");
                }
                if (ug.Text.Contains(@"王者"))
                {
                    ug.Text = Encrypt.TEXT(@"王者");
                }
                if (ug.Text.Contains(@"至尊"))
                {
                    ug.Text = Encrypt.TEXT(@"至尊");
                }
                // Add cannot throw on a duplicate key, because ContainsKey already skipped
                // repeated levels.
                gradeDict.Add(ug.Level, ug.Text);
            }
            return gradeDict;
        }
        /// <summary>
        /// Builds a new list on each call. OrderBy is a stable sort, so entries with equal levels
        /// keep their original order, which decides which one GetGradeDict keeps.
        /// </summary>
        internal static List<UserGrade> GetPlatformGradeList(ClientProxy clientProxy)
        {
            if (clientProxy == null)
            {
                return null;
            }
            List<UserGrade> ugList = new List<UserGrade>();
            if ((clientProxy.PlatformGradeList == null) || (clientProxy.PlatformGradeList.Count == 0))
            {
                for (int i = 1; i <= 120; i++)
                {
                    UserGrade level = new UserGrade() { Level = i,Text = i.ToString()};
                    ugList.Add(level);
                }
            }
            else
            {
                ugList = clientProxy.PlatformGradeList.OrderBy(s => s.Level).ToList();
            }
            return ugList;
        }
    }
}
