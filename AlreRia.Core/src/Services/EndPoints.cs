/*
 * Plain holder of three public integer values for active, ignore and archive.
 */
namespace AlreRia.Core.Services
{
    public class EndPoints
    {
        public int EndActive;
        public int EndIgnore;
        public int EndArchive;
    }
}
