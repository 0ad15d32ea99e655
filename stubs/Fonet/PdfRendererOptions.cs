// Stand-in for FO.NET (Fonet) PDF renderer options: kept for the caller; the stand-in always writes
// the standard Helvetica font, so neither option changes its output.
namespace Fonet.Render.Pdf
{
    public enum FontType { Link, Embed, Subset }

    public class PdfRendererOptions
    {
        public FontType FontType { get; set; }
        public bool Kerning { get; set; }
    }
}
