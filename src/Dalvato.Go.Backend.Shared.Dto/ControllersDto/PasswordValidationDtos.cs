/*
 * Request and response for checking a password. The request gives the password and a validation
 * type as text. The response gives validity, an error, a not-needed flag, and messages that may be
 * marked as warnings.
 */
using System.Collections.Generic;

namespace Dalvato.Go.Backend.Shared.Dto.ControllersDto
{
	public class PasswordValidationInvocationDto
	{
		public string Password { get; set; }
		public string ValidationTypeString { get; set; }
	}

	public class PasswordValidationResponseDto
	{
		public string Error { get; set; }
		public bool IsValid { get; set; }
		public bool ValidationNotNeeded { get; set; }
		/// <summary>
		/// Starts the message list empty, so messages can be added without a null check.
		/// </summary>
		public List<ValidationDto> Validations { get; set; } = new List<ValidationDto>();

		public class ValidationDto
		{
			public bool IsWarning { get; set; }
			public string Message { get; set; }
		}
	}
}
