/*
 * AddEvent hands back the delegate it is given, unchanged.
 */
using System;
using UnityEngine;

namespace JBUtilities
{
	public class CSharp
	{
		public CSharp ()
		{
		}
		public static Delegate AddEvent(Delegate f){
			return	f;
		}

	}

}
