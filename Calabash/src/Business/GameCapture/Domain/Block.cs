/*
 * Models one display block: its Id, name, line limit, on-screen rectangle, and background, show
 * and font settings, plus a list of Unit objects. The settings are fixed once constructed. Only
 * the unit list changes, through AddUnit, DeleteUnit and GetUnit, which all match units by exact
 * string Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calabash.Business.GameCapture.Domain
{
    class Block
    {
        /// <summary>
        /// 块ID
        /// </summary>
        internal string Id { get;private set; }
        /// <summary>
        /// 块名
        /// </summary>
        internal string Name { get;private set; }
        /// <summary>
        /// 最大行数
        /// </summary>
        internal int MaxLine { get;private set; }
        /// <summary>
        /// 块位置
        /// </summary>
        internal BlockLocation Location { get; private set; }
        /// <summary>
        /// 背景配置
        /// </summary>
        internal BackgroundSetting Bacground { get; private set; }
        /// <summary>
        /// 显式配置
        /// </summary>
        internal ShowSetting Show { get; private set; }
        /// <summary>
        /// 字体设置
        /// </summary>
        internal FontSetting Font { get; private set; }
        /// <summary>
        /// Unit集合
        /// </summary>
        internal List<Unit> UnitList { get; private set; }


        internal Block(string id,string name,int maxLine,BlockLocation location,BackgroundSetting bacground,ShowSetting show,FontSetting font)
        {
            // The unit list always starts empty; units arrive later through AddUnit.
            UnitList = new List<Unit>();
            Id = id;
            Name = name;
            MaxLine = maxLine;
            Location = location;
            Bacground = bacground;
            Show = show;
            Font = font;
        }

        /// <summary>
        /// 添加unit
        /// </summary>
        /// <param name="unit"></param>
        internal void AddUnit(Unit unit)
        {
            // A unit whose Id is already present is ignored, so the first unit added for an Id
            // wins and the list holds no duplicate Ids.
            var u = UnitList.FirstOrDefault(x => x.Id == unit.Id);
            if (u == null)
            {
                UnitList.Add(unit);
            }

        }



        /// <summary>
        /// 删除unit
        /// </summary>
        /// <param name="id"></param>
        internal void DeleteUnit(string id)
        {
            // Removing an Id that is not present does nothing.
            var unit = UnitList.FirstOrDefault(x => x.Id == id);
            if (unit != null)
            {
                UnitList.Remove(unit);
            }

        }

        /// <summary>
        /// 得到unit
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        internal Unit GetUnit(string id)
        {
           // Returns null when no unit has that Id.
           return UnitList.FirstOrDefault(x => x.Id == id);
        }

        internal void ToTestString()
        {
            // Writes the location to the console instead of returning a string; it throws if the
            // block was constructed with a null Location.
            Console.WriteLine("Left:" + Location.Left + ",Top:" + Location.Top + ",Right:" + Location.Right + ",Bottom:" + Location.Bottom);
        }



    }
}
