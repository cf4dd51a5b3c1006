/*
 * Holds one file's name, size and bytes; the constructor leaves FileData null.
 */
namespace KWL_Update
{
    public class ApplicationFile
    {
        public string FileName;
        public long   FileSize;
        public byte[] FileData;
        
        public ApplicationFile()
        {
            FileName = "";
            FileSize = 0;        
        }
    }
}
