/*
 * Pairs a file name with its raw bytes; the parameterless constructor leaves both null for later
 * assignment.
 */
namespace EvlaLio.Model
{
    internal class Attachment
    {
        public string FileName { get; set; }
        public byte[] Data { get; set; }

        public Attachment()
        {

        }

        public Attachment(string fileName, byte[] data)
        {
            FileName = fileName;
            Data = data;
        }
    }
}
