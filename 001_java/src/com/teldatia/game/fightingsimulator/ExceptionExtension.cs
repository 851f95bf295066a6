/*
 * Gives exceptions a Java-style printStackTrace that logs the exception's ToString text as an
 * error.
 */
namespace com.teldatia.game.fightingsimulator
{
	using UnityEngine;
	using System;

	public static class ExceptionExtension
	{
		public static void printStackTrace (this Exception e)
		{
            TeldatiaDebug.LogError(e.ToString());
		}
	}
}
