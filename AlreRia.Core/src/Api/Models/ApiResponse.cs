/*
 * Wraps an API call result: the typed payload, a success flag, the HTTP status and two error
 * texts.
 */
using System.Net;

namespace AlreRia.Core.Api.Models {
    public class ApiResponse<T> {
        /// <summary>
        /// Prefers ApiErrorMessage when it has non-whitespace text; otherwise falls back to
        /// ErrorMessage, which starts with a generic default.
        /// </summary>
        public string Message {
            get {
                if(!string.IsNullOrWhiteSpace(ApiErrorMessage))
                    return ApiErrorMessage;

                return ErrorMessage;
            }
        }

        public string ErrorMessage = "An error occured";
        public string ApiErrorMessage = string.Empty;

        public T Data;

        public bool IsSuccessful;

        public HttpStatusCode StatusCode;
    }
}
