/*
 * Defines an application exception that carries an optional message and adds no other state.
 */
using System;

namespace DanmuPro.Excep
{
	internal class MarketException : ApplicationException
	{
		public MarketException()
		{
		}

		public MarketException(string message)
			: base(message)
		{
		}
	}
}
