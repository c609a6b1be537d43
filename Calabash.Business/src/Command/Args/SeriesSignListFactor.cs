/*
 * Describes consecutive sign-in tiers against a reference date; each cell pairs a streak length
 * with a fixed score.
 */
using System.Collections.Generic;
using Calabash.Business.Request;

namespace Calabash.Business.Command.Args
{
	public class SeriesSignListFactor : IFactor, IRequest
	{
		public string Type { get { return "SeriesSignListFactor"; } }
		public string PluginId { get; set; }
		public string BusinessId { get; set; }

		/// <summary>
		/// The setter is private, so callers add cells to this list rather than replace it.
		/// </summary>
		public IList<SeriesSignCellFactor> SeriesSignList { get; private set; }
		public int DateStamp { get; set; } // 参考日期

		public SeriesSignListFactor()
		{
			// The list starts empty, so it is never null after construction.
			if (SeriesSignList == null) { SeriesSignList = new List<SeriesSignCellFactor>(); }
		}
	}

	public class SeriesSignCellFactor
	{
		/// <summary>
		/// Stays -1 until Days is set.
		/// </summary>
		private int _days = -1; // 连续签到天数
		public int Days { get { return _days; } set { _days = value; } }
		public double Score { get; set; } // 固定分值
	}
}
