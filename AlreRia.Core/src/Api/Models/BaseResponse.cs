/*
 * Holds the error text, message and numeric code that other responses inherit.
 */
namespace AlreRia.Core.Api.Models {
    public class BaseResponse {
        public string error { get; set; }
        public string Message { get; set; }
        public int code { get; set; }
    }
}
