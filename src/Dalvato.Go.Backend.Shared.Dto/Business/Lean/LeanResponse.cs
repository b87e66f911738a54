using Newtonsoft.Json;

namespace Dalvato.Go.Backend.Shared.Dto.Business.Lean
{
    /// <summary>
    ///     Common class for LEAN API responses for one-click commands.
    /// </summary>
    public static class LeanResponse
    {
        /// <summary>
        ///     Create a simple success response.
        /// </summary>
        /// <returns>The successful result request value.</returns>
        public static LeanResponseSuccess<string> Success()
        {
            // Callers that only need to report success get the fixed result "ok", serialized as
            // {"result": "ok"}.
            return Success("ok");
        }

        /// <summary>
        ///     Create a simple success response.
        /// </summary>
        /// <typeparam name="T">The type of response value.</typeparam>
        /// <param name="result">The result to use.</param>
        /// <returns>The successful result request value.</returns>
        public static LeanResponseSuccess<T> Success<T>(T result)
        {
            // Success responses carry only a "result" member and never an "error" member, so
            // clients can tell the two shapes apart by which key is present.
            return new LeanResponseSuccess<T>()
            {
                Result = result
            };
        }

        /// <summary>
        ///     Create an error response.
        /// </summary>
        /// <param name="code">The error code to report.</param>
        /// <param name="message">The error message to report.</param>
        /// <returns>An error response not associated with any user-identifiable data.</returns>
        public static LeanResponseError<string> Error(int code, string message)
        {
            // The data type is fixed to string and the data is null, so this error carries no
            // extra payload beyond code and message.
            return Error<string>(code, message, null);
        }

        /// <summary>
        ///     Create an error response.
        /// </summary>
        /// <typeparam name="T">The type of error data.</typeparam>
        /// <param name="code">The code to use.</param>
        /// <param name="message">The message to use.</param>
        /// <param name="errorData">The data specific to the error.</param>
        /// <returns>The error response.</returns>
        public static LeanResponseError<T> Error<T>(int code, string message, T errorData)
        {
            // The code and message sit one level down, under "error", as {"error": {"code",
            // "message", "data"}}; any type, including null, is accepted for the data.
            return new LeanResponseError<T>()
            {
                Error = new LeanResponseErrorSpecification<T>()
                {
                    Code = code,
                    Message = message,
                    Data = errorData
                }
            };
        }
    }

    /// <summary>
    ///     Common class for LEAN API responses.
    /// </summary>
    public class LeanResponseError<T>
    {
        /// <summary>
        ///     Gets or sets the <see cref="LeanResponseErrorSpecification{T}" />.
        /// </summary>
        [JsonProperty(PropertyName = "error")]
        public LeanResponseErrorSpecification<T> Error { get; set; }
    }

    /// <summary>
    ///     Common part of LEAN API error responses.
    /// </summary>
    public class LeanResponseErrorSpecification<T>
    {
        /// <summary>
        ///     Gets or sets the data specific to the error.
        /// </summary>
        [JsonProperty(PropertyName = "data")]
        public T Data { get; set; }

        /// <summary>
        ///     Gets or sets the error code.
        /// </summary>
        [JsonProperty(PropertyName = "code")]
        public int Code { get; set; }

        /// <summary>
        ///     Gets or sets the error message.
        /// </summary>
        [JsonProperty(PropertyName = "message")]
        public string Message { get; set; }
    }

    /// <summary>
    ///     Common class for LEAN API responses.
    /// </summary>
    /// <typeparam name="T">The type of response payload.</typeparam>
    public class LeanResponseSuccess<T>
    {
        /// <summary>
        ///     Gets or sets the request result.
        /// </summary>
        [JsonProperty(PropertyName = "result")]
        public T Result { get; set; }
    }
}
