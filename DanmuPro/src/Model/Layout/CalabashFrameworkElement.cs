/*
 * Adds no members to LayoutControl; the button, image, text block and text box classes derive from
 * it.
 */
namespace DanmuPro.Model.Layout
{
    internal class CalabashFrameworkElement : LayoutControl
    {
        public CalabashFrameworkElement()
        {
        }
    }
}
