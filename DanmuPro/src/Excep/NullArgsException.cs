/*
 * Defines an exception with internal constructors that carries an optional message and adds no
 * other state.
 */
using System;

namespace DanmuPro.Excep
{
	internal class NullArgsException : Exception
	{
		internal NullArgsException()
		{
		}

		internal NullArgsException(string msg)
			: base(msg)
		{
		}
	}
}
