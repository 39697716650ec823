using System.Globalization;

namespace qDx5nZQrl3oSyQkEEo
{
    /// <summary>
    /// The code's hidden-string table. This stand-in decodes nothing: each id comes back as its
    /// own decimal text, so a hidden name or value is the id itself.
    /// </summary>
    public static class PMQfpWVqnlOEIHIHqT
    {
        public static string a4RfjT6W0t(int id)
        {
            return id.ToString(CultureInfo.InvariantCulture);
        }
    }
}
