// Stand-in for Marvin.JsonPatch; not the real library. It hands on to the served
// Microsoft.AspNetCore.JsonPatch, which writes the same RFC 6902 body with Newtonsoft.Json.
namespace Marvin.JsonPatch
{
    public class JsonPatchDocument<T> : Microsoft.AspNetCore.JsonPatch.JsonPatchDocument<T> where T : class
    {
    }
}
