/*
 * Delegate signatures for paging: reading the current page, refreshing a page or visibility,
 * toggling page controls and adding view elements.
 */
namespace DanmuPro.OtherModule{
    /// <summary>
    /// Only this delegate returns a value; a multicast invoke yields the last subscriber's result.
    /// </summary>
    public delegate int    GetCurrentPageHandler();
    public delegate void AddViewElementHandler(object sender);
    public delegate void RefreshPageHandler(int page);
    public delegate void RefreshVisibilityHandler(bool isVisiable);
    public delegate void ChangePageControlsStyleHandler(bool isEnable);
    public delegate void PagingCellDetailHandler(object sender, int indexMin);
}
