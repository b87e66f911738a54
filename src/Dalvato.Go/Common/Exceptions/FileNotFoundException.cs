/*
 * Parameterless, message-free exception sharing its name with System.IO.FileNotFoundException.
 */
using System;

namespace Dalvato.Go.Common.Exceptions
{
	public class FileNotFoundException : Exception
	{
		public FileNotFoundException()
		{
		}
	}
}
