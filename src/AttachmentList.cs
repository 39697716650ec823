namespace ObriDex
{
    /// <summary>
    /// An attachment's name and the path it was extracted to.
    /// </summary>
    public class AttachmentList
    {
        public string fileName;
        public string filepath;
    }
}
