/*
 * Holds a file's name, path and integer order; the parameterless constructor leaves both strings
 * null and Order at zero.
 */
namespace GalriRo.DataStructures
{
    public class AvailableFile
    {
        public AvailableFile()
        {
        }

        public AvailableFile(string filename, string path, int order)
        {
            FileName = filename;
            Path = path;
            Order = order;
        }

        public string FileName { get; set; }
        public string Path { get; set; }
        public int Order { get; set; }
    }
}
