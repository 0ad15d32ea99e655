using System.Windows.Controls;

namespace BraveRix
{
    /// <summary>
    /// Text box that writes in upper case.
    /// </summary>
    public class TextBoxMaisucola : TextBox
    {
        public TextBoxMaisucola()
        {
            CharacterCasing = CharacterCasing.Upper;
        }
    }
}
