/*
 * Request message for a room's series sign-in list, with an origin, a room, a series flag and a
 * list of cells that each pair a day count with a score; registered under code 100007.
 */
using System.Collections.Generic;
using Calabash.Business.Score.Model;
using Calabash.Business.Score.Request;
using Calabash.Business.Score.Response.Model;
using Calabash.Tools.Model.Protocol;

namespace Calabash.Business.Score.Command.Args
{
    public class SeriesSignListFactor : RequestMessageImp, IFactor
    {
        public string Type
        {
            get
            {
                return "SeriesSignListFactor";
            }
        }

        public SignInOrigin Origin { get; set; }

        public UniqueRoom UniqueRoom { get; set; }
        public bool isSeries { get; set; }

        /// <summary>
        /// Only the constructor assigns this list, so callers fill it with Add rather than
        /// replacing it, and it is never null after construction.
        /// </summary>
        public IList<SeriesSignCellFactor> SeriesSignList { get; private set; }

        public SeriesSignListFactor()
        {
            // Always true here because the property starts out null, so every new instance gets an
            // empty list.
            if (SeriesSignList == null)
            {
                SeriesSignList = new List<SeriesSignCellFactor>();
            }
        }
     
    }

    public class SeriesSignCellFactor
    {

        /// <summary>
        /// 签到数量
        /// </summary>
        private int _days = -1;

        /// <summary>
        /// Days reads -1 until a value is set through this property.
        /// </summary>
        public int Days {
            get
            {
                return _days;
            }
            set
            {
                _days = value;
            }
        }
        public decimal Score { get; set; }
    }
}
