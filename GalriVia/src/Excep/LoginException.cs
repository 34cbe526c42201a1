/*
 * Exception type that only carries a message, passed unchanged to the base Exception.
 */
using System;

namespace GalriVia.Excep
{
	public class LoginException : Exception
	{
		public LoginException(string msg) : base(msg)
		{
		}
	}
}
