/*
 * Callback signatures for suffix picking: one passes a checked flag, the other a name.
 */
namespace DanmuPro.UserControls
{
    public delegate void SuffixPickCheckHandler(bool isChecked);
    public delegate void SuffixPickHandler(string name);
}
