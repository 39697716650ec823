namespace ObriDex
{
    /// <summary>
    /// One row of the mail list for an EML, MBOX or MSG message. no is the message's index in the
    /// loaded folder's lists; szATTSTAT holds a text or an image.
    /// </summary>
    public class clsMessageHeader
    {
        public int no { get; set; }
        public string szFrom { get; set; }
        public string szTO { get; set; }
        public string szCC { get; set; }
        public string szBCC { get; set; }
        public string szSubject { get; set; }
        public string szDate { get; set; }
        public object szATTSTAT { get; set; }
    }
}
