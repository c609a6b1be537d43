/*
 * PlaceHolderTextBox under another name, with no added behavior.
 */
namespace DanmuPro.Controls
{
    public class SearchTextBox : PlaceHolderTextBox
    {
    }
}
