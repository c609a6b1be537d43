/*
 * Callback signatures for view elements and paging: a sender, a page number, a sender plus minimum
 * index, an enable or visibility flag, or a query.
 */
using System.Windows;
using System.Windows.Controls;

namespace DanmuPro.OtherModule
{
    /// <summary>
    /// 为元素添加事件的事件
    /// </summary>
    public delegate void AddViewElementHandler(object sender);
    public delegate void RefreshPageHandler(int page);
    public delegate void PagingCellDetailHandler(object sender, int indexMin);
    public delegate void ChangePageControlsStyleHandler(bool isEnable);
    public delegate void RefreshVisibilityHandler(bool isVisiable);
    /// <summary>
    /// Unlike the others, this one returns the current page to its caller rather than being handed
    /// one.
    /// </summary>
    public delegate int GetCurrentPageHandler();
}
