/*
 * Carries the anchor, fan and consumed amount for a music score request under a fixed type name.
 */
using Calabash.Business.Score.Model;
using Calabash.Business.Request;

namespace Calabash.Business.Command.Args
{
	public class MusicFactor : IFactor, IRequest
	{
		public string Type { get { return "MusicFactor"; } }
		public string BusinessId { get; set; }

		public Anchor Anchor { get; set; }
		public Fans Fans { get; set; }
		public decimal Consume { get; set; }
	}
}
