/*
 * An empty class with only a parameterless constructor and no state.
 */
namespace Talbetro
{
    public class LocalizedStrings
    {
        public LocalizedStrings()
        {

        }
    }
}
