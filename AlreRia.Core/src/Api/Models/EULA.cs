/*
 * Holds one license text with its id and an integer type.
 */
namespace AlreRia.Core.Api.Models {
    public class EULA {
        public int Id { get; set; }
        public int Type { get; set; }
        public string Content { get; set; }
    }
}
