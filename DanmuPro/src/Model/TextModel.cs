/*
 * A text string with integer left and top margins.
 */
namespace DanmuPro.Model
{
    internal class TextModel
    {
        public string Text { get; set; }

        public int MarginLeft { get; set; }

        public int MarginTop { get; set; }
    }

}
