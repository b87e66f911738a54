/*
 * Holds an optional timeout and a fallback response factory; GetDefault returns both unset.
 */
using System;

namespace Dalvato.Go.Presentation.Web
{
	public class ApiClientOptions<T>
	{
		public int? Timeout { get; set; }
		public Func<T> ResponseIfTimeout { get; set; }

		public static ApiClientOptions<T> GetDefault()
		{
			return new ApiClientOptions<T>();
		}
	}
}
