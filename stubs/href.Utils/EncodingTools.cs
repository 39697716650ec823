// Stand-in for href.Utils.EncodingTools (the MLang COM wrapper, not on Mono): picks the code pages
// that can carry a text without loss, written from the calls in src/.
using System;
using System.Linq;
using System.Text;

namespace href.Utils
{
    public static class EncodingTools
    {
        public static int[] AllEncodings
        {
            get { return Encoding.GetEncodings().Select(e => e.CodePage).Distinct().ToArray(); }
        }

        public static Encoding[] DetectOutgoingEncodings(string input, int[] preferredEncodings, bool preserveOrder)
        {
            var found = preferredEncodings.Select(cp => Lossless(input ?? "", cp)).Where(e => e != null);
            return (preserveOrder ? found : found.OrderBy(e => e.CodePage)).ToArray();
        }

        private static Encoding Lossless(string input, int codePage)
        {
            try
            {
                var enc = Encoding.GetEncoding(codePage, EncoderFallback.ExceptionFallback, DecoderFallback.ExceptionFallback);
                return enc.GetString(enc.GetBytes(input)) == input ? enc : null;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
