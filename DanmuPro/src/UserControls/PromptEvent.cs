/*
 * Callbacks for picking a suffix by name and reporting a checked state.
 */
namespace DanmuPro.UserControls{
    public delegate void SuffixPickHandler(string name);
    public delegate void SuffixPickCheckHandler(bool isChecked);
}
