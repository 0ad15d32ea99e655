/*
 * Declares an empty sealed class with only a parameterless constructor.
 */
namespace Bralarex.XmlDoc
{
    public sealed class PrintServer
    {
        public PrintServer()
        {
        }
    }
}
