/*
 * An exception type whose constructor passes its message unchanged to Exception.
 */
using System;

namespace MilaDor
{
	public class MilaDorExceptions : Exception
	{
		public MilaDorExceptions (string message) : base (message)
		{
		}
	}
}
