/*
 * Keeps two JSON-backed lists and shows them ten rows per page. One list is a history of sent
 * messages, capped at 100 and newest first; the other holds send contents, each fired by a time of
 * day or by a hotkey. InitSpeak must run before the UI methods: it loads the settings instance
 * that InitRecord and InitContent use to find or create both files. The view assigns the handler
 * fields, and all pager, hint and form-button changes go through them, each one invoked only when
 * it is non-null. Each add, edit or delete changes the in-memory list, rewrites that list's whole
 * file and then re-binds the visible rows. SendSpecifics puts a new record first in the history,
 * and RefreshSpeakStatus later writes the send result into the record whose Guid matches.
 */
using CalabashTools;
using DanmuPro.BLL;
using DanmuPro.Controls;
using DanmuPro.Controls.NumberTextBox;
using DanmuPro.Distribute;
using DanmuPro.Log;
using DanmuPro.Model;
using DanmuPro.Model.Enum;
using static DanmuPro.Model.SpeakSettingModel;
using ContentElement = DanmuPro.Model.SpeakSettingModel.ContentElement;
using DanmuPro.Model.Storage;
using DanmuPro.Support;
using DanmuPro.UserControls;
using DanmuPro.ViewModel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Concurrent;
using System.Windows.Media;
using System.Windows.Threading;

namespace DanmuPro.OtherModule.Speak
{
    /// <summary>
    /// 心跳音响相关信息类
    /// </summary>
    public class SpeakInfo
    {
        #region 全局变量

        /// <summary>
        /// Settings
        /// </summary>
        private Settings _settings;

        /// <summary>
        /// 分页事件
        /// </summary>
        private PageSupport _pageSupport;

        /// <summary>
        /// 弹窗事件
        /// </summary>
        private DialogSupport _dialogSupport;

        /// <summary>
        /// 发送记录列表
        /// </summary>
        private RecordElementList _recordList;

        /// <summary>
        /// 发送记录列表
        /// </summary>
        internal RecordElementList RecordList
        {
            // Gives direct access to the history list that InitRecord loads; anything assigned
            // here is what paging shows and what WriteRecordJsonToFile serializes.
            get { return _recordList; }
            set { _recordList = value; }
        }

        /// <summary>
        /// 发送内容列表
        /// </summary>
        private ContentElementList _contentList;

        /// <summary>
        /// 发送内容列表
        /// </summary>
        internal ContentElementList ContentList
        {
            // Gives direct access to the contents list that InitContent loads; SendKeyboardSpeak,
            // the paging methods and every edit handler read whichever instance is stored here
            // when they run.
            get { return _contentList; }
            set { _contentList = value; }
        }

        /// <summary>
        /// 热键列表
        /// </summary>
        private List<int[]> _keyList = new List<int[]>();

        /// <summary>
        /// 热键列表
        /// </summary>
        internal List<int[]> KeyList
        {
            // Each entry is one key-code combination taken from a hotkey box; the entire list is
            // handed to registerHotkeyHandler whenever it changes.
            get { return _keyList; }
            set { _keyList = value; }
        }

        /// <summary>
        /// 随机词库
        /// </summary>
        private WordsStorage ws;

        /// <summary>
        /// 发送记录文件路径
        /// </summary>
        private string _recordPath;

        /// <summary>
        /// 发送记录文件路径
        /// </summary>
        internal string RecordPath
        {
            // Normally set by InitRecordPath from the settings; an empty path makes
            // WriteRecordJsonToFile return false.
            get { return _recordPath; }
            set { _recordPath = value; }
        }

        /// <summary>
        /// 发送内容文件路径
        /// </summary>
        private string _contentPath;

        /// <summary>
        /// 发送内容文件路径
        /// </summary>
        internal string ContentPath
        {
            // Normally set by InitContentPath from the settings; an empty path stops both
            // WriteContentJsonToFile and ReadContent.
            get { return _contentPath; }
            set { _contentPath = value; }
        }

        /// <summary>
        /// 添加发送记录控件
        /// </summary>
        internal AddViewElementHandler addRecordViewHandler;

        /// <summary>
        /// 刷新发送记录当前页
        /// </summary>
        internal RefreshPageHandler refreshRecordCurrentPageHandler;

        /// <summary>
        /// 刷新发送记录总页数
        /// </summary>
        internal RefreshPageHandler refreshRecordTotalPageHandler;

        /// <summary>
        /// 刷新发送记录为空提示
        /// </summary>
        internal RefreshVisibilityHandler refreshRecordNoneHandler;

        /// <summary>
        /// 刷新发送记录跳转页
        /// </summary>
        internal RefreshPageHandler refreshRecordJumpPageHandler;

        /// <summary>
        /// 添加发送内容控件
        /// </summary>
        internal AddViewElementHandler addContentViewHandler;

        /// <summary>
        /// 刷新发送内容当前页
        /// </summary>
        internal RefreshPageHandler refreshContentCurrentPageHandler;

        /// <summary>
        /// 刷新发送内容总页数
        /// </summary>
        internal RefreshPageHandler refreshContentTotalPageHandler;

        /// <summary>
        /// 刷新发送内容为空提示
        /// </summary>
        internal RefreshVisibilityHandler refreshContentNoneHandler;

        /// <summary>
        /// 刷新发送内容跳转页
        /// </summary>
        internal RefreshPageHandler refreshContentJumpPageHandler;

        /// <summary>
        /// 获取发送内容当前页
        /// </summary>
        internal GetCurrentPageHandler getContentCurrentPageHandler;

        /// <summary>
        /// 更改首页按钮可用性
        /// </summary>
        internal ChangePageControlsStyleHandler changeContentFirstPageStyleHandler;

        /// <summary>
        /// 更改上一页按钮可用性
        /// </summary>
        internal ChangePageControlsStyleHandler changeContentPreviousPageStyleHandler;

        /// <summary>
        /// 更改下一页按钮可用性
        /// </summary>
        internal ChangePageControlsStyleHandler changeContentNextPageStyleHandler;

        /// <summary>
        /// 更改跳转按钮可用性
        /// </summary>
        internal ChangePageControlsStyleHandler changeContentJumpPageStyleHandler;

        /// <summary>
        /// 更改跳转文本可用性
        /// </summary>
        internal ChangePageControlsStyleHandler changeContentJumpTextStyleHandler;

        /// <summary>
        /// 更改尾页按钮可用性
        /// </summary>
        internal ChangePageControlsStyleHandler changeContentLastPageStyleHandler;

        /// <summary>
        /// 注册热键
        /// </summary>
        internal RegisterHotkeyHandler registerHotkeyHandler;

        /// <summary>
        /// 更改添加定时发送按钮状态
        /// </summary>
        internal ChangeSpeakButtonStyle changeAddTimeButtonStyleHandler;

        /// <summary>
        /// 清空添加定时发送时间文本
        /// </summary>
        internal ClearSpeakTextBox clearAddTimeHandler;

        /// <summary>
        /// 清空添加定时发送间隔文本
        /// </summary>
        internal ClearSpeakTextBox clearAddSecondHandler;

        /// <summary>
        /// 刷新定时器Border可见性
        /// </summary>
        internal RefreshVisibilityHandler refreshTimeBorderVisibilityHandler;

        /// <summary>
        /// 刷新添加定时发送时间文本
        /// </summary>
        internal RefreshSpeakTextBox refreshAddTimeTextBoxHandler;

        /// <summary>
        /// 更改添加键盘热键按钮状态
        /// </summary>
        internal ChangeSpeakButtonStyle changeAddKeyboardButtonStyleHandler;

        /// <summary>
        /// 清空添加键盘热键内容文本
        /// </summary>
        internal ClearSpeakTextBox clearAddKeyboardContentHandler;

        /// <summary>
        /// 清空添加键盘热键文本
        /// </summary>
        internal ClearSpeakTextBox clearAddKeyboardHandler;

        /// <summary>
        /// 刷新热键Border可见性
        /// </summary>
        internal RefreshVisibilityHandler refreshKeyboardBorderHandler;

        #endregion

        #region 初始化

        /// <summary>
        /// SpeakInfo
        /// </summary>
        internal SpeakInfo()
        {
            // Only helpers that need no settings are created here. The settings instance and both
            // lists stay null until InitSpeak runs, which is why almost every method below checks
            // them for null first.
            if (_pageSupport == null)
            {
                _pageSupport = new PageSupport();
            }
            if (_dialogSupport == null)
            {
                _dialogSupport = new DialogSupport();
            }
            if (ws == null)
            {
                // The random word store is fetched through WordsStorage.Instance and kept for
                // GetRandSuf.
                ws = WordsStorage.Instance();
            }
        }

        /// <summary>
        /// 初始化心跳音响
        /// </summary>
        /// <returns>
        /// true初始化成功
        /// </returns>
        internal bool InitSpeak()
        {
            // Stays false unless both lists load without throwing.
            bool isInitialized = false;
            try
            {
                // The settings instance is created on the first call only, so a later InitSpeak
                // reuses the same object.
                if (_settings == null)
                {
                    _settings = Settings.Instance("settings.ini");
                }
                // Records load before contents; both steps read _settings, so they can't move
                // above the lazy settings load.
                InitRecord();
                InitContent();
                
                
                isInitialized = true;
            }
            catch (Exception ex)
            {
                // Any exception is logged and swallowed. The caller just gets false, and the state
                // may be partial: for example, the record list may be loaded while the content
                // list is still null.
                Logger.Instance().LogSpeakInfo(string.Format("InitSpeak发生错误：{0} {1}", ex, MethodBase.GetCurrentMethod().Name), "InitSpeak", MethodBase.GetCurrentMethod().Name);
            }
            return isInitialized;
        }

        /// <summary>
        /// 初始化发送记录UI
        /// </summary>
        /// <param name="recordStackPanel">发送记录StackPanel</param>
        internal void InitRecordUI(StackPanel recordStackPanel)
        {
            // A null panel skips everything, including row creation.
            if (recordStackPanel == null)
            {
                return;
            }

            //初始化十个SpeakRecordElementViewModel
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
            {
                // Creates exactly ten row view models, one for each item on a page. Every
                // page-count formula divides by 10 and InitPieceRecordUI fills rows one to one, so
                // this count and that divisor must change together. Rows start collapsed and are
                // only shown once bound.
                for (int i = 0; i < 10; i++)
                {
                    SpeakRecordElementViewModel speakRecordElementViewModel = new SpeakRecordElementViewModel();
                    // The row only reaches the UI through this handler; if the view hasn't
                    // assigned it, the row is created and dropped.
                    if (addRecordViewHandler != null)
                    {
                        addRecordViewHandler.Invoke(speakRecordElementViewModel);
                    }
                    speakRecordElementViewModel.Visibility = Visibility.Collapsed;//初始化Visibility

                }
            }));

            //初始化分页信息
            int currentPage = 1;
            // Binding page one starts at the first record in the list.
            int indexMin = 0;
            //分页数据
            if (_recordList == null || _recordList.RecordElements == null)
            {
                // With no list loaded, the rows are still queued for creation, but no binding or
                // page numbers are set.
                return;
            }

            //绑定数据
            InitPieceRecordUI(recordStackPanel, indexMin);

            // Rounds up: 23 records give ceil(2.3) = 3 pages, 20 give exactly 2, and 0 give 0.
            int totalPage = (int)Math.Ceiling((float)_recordList.RecordElements.Count / (float)10);
            // An empty history turns on the empty hint and still reports one page, so the pager
            // reads 1 of 1 rather than 1 of 0.
            if (totalPage == 0)
            {
                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
                {
                    if (refreshRecordNoneHandler != null)
                    {
                        refreshRecordNoneHandler.Invoke(true);
                    }
                }));
                totalPage = 1;
            }

            // Queued at the same Normal priority as the row creation above, so the dispatcher runs
            // it after the rows have been handed over.
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
            {
                if (refreshRecordCurrentPageHandler != null)
                {
                    refreshRecordCurrentPageHandler.Invoke(currentPage);
                }
                if (refreshRecordTotalPageHandler != null)
                {
                    refreshRecordTotalPageHandler.Invoke(totalPage);
                }
            }));
        }

        #endregion

        #region 发送记录

        /// <summary>
        /// 首页
        /// </summary>
        /// <param name="stackPanel">发送记录列表</param>
        /// <param name="currentPageTextBlock">当前页</param>
        /// <param name="jumpPageTextBox">跳转页文本</param>
        internal void RecordFirstPage(StackPanel stackPanel, TextBlock currentPageTextBlock, IntTextBox jumpPageTextBox)
        {
            // On success, the check guarantees that _pageSupport and _recordList.RecordElements
            // are non-null for the code below.
            if (!CanRecordPageTurning(stackPanel, currentPageTextBlock, jumpPageTextBox))
            {
                return;
            }

            //标记当前点击页码【总页数】
            int totalPage = (int)Math.Ceiling((float)_recordList.RecordElements.Count / (float)10);
            // InitPieceRecordUI is passed in as the re-binding callback; its second argument is
            // the list index of the first record to show. Unlike InitRecordUI, an empty list
            // passes a page count of 0 here.
            _pageSupport.FirstPageChanged(stackPanel, currentPageTextBlock, jumpPageTextBox, totalPage, InitPieceRecordUI);
        }

        /// <summary>
        /// 上一页
        /// </summary>
        /// <param name="stackPanel">发送记录列表</param>
        /// <param name="currentPageTextBlock">当前页</param>
        /// <param name="jumpPageTextBox">跳转页文本</param>
        internal void RecordPreviousPage(StackPanel stackPanel, TextBlock currentPageTextBlock, IntTextBox jumpPageTextBox)
        {
            // Same guard as the first-page handler; the four other record pager handlers differ
            // only in the PageSupport method they call.
            if (!CanRecordPageTurning(stackPanel, currentPageTextBlock, jumpPageTextBox))
            {
                return;
            }

            //标记当前点击页码【总页数】
            int totalPage = (int)Math.Ceiling((float)_recordList.RecordElements.Count / (float)10);
            // The page count is computed fresh on every click, so records added by SendSpecifics
            // since the last refresh are counted.
            _pageSupport.PreviousPageChanged(stackPanel, currentPageTextBlock, jumpPageTextBox, totalPage, InitPieceRecordUI);
        }

        /// <summary>
        /// 下一页
        /// </summary>
        /// <param name="stackPanel">发送记录列表</param>
        /// <param name="currentPageTextBlock">当前页</param>
        /// <param name="jumpPageTextBox">跳转页文本</param>
        internal void RecordNextPage(StackPanel stackPanel, TextBlock currentPageTextBlock, IntTextBox jumpPageTextBox)
        {
            // Returns without doing anything if any of the three pager controls is missing.
            if (!CanRecordPageTurning(stackPanel, currentPageTextBlock, jumpPageTextBox))
            {
                return;
            }

            //标记当前点击页码【总页数】
            int totalPage = (int)Math.Ceiling((float)_recordList.RecordElements.Count / (float)10);
            // InitPieceRecordUI receives the panel back as its sender argument and casts it to a
            // StackPanel.
            _pageSupport.NextPageChanged(stackPanel, currentPageTextBlock, jumpPageTextBox, totalPage, InitPieceRecordUI);
        }

        /// <summary>
        /// 尾页
        /// </summary>
        /// <param name="stackPanel">发送记录列表</param>
        /// <param name="currentPageTextBlock">当前页</param>
        /// <param name="jumpPageTextBox">跳转页文本</param>
        internal void RecordLastPage(StackPanel stackPanel, TextBlock currentPageTextBlock, IntTextBox jumpPageTextBox)
        {
            // Same guard as the other record pager handlers.
            if (!CanRecordPageTurning(stackPanel, currentPageTextBlock, jumpPageTextBox))
            {
                return;
            }

            //标记当前点击页码【总页数】
            int totalPage = (int)Math.Ceiling((float)_recordList.RecordElements.Count / (float)10);
            // For 23 records the last page is 3, and its first index is 20.
            _pageSupport.LastPageChanged(stackPanel, currentPageTextBlock, jumpPageTextBox, totalPage, InitPieceRecordUI);
        }

        /// <summary>
        /// 跳转页
        /// </summary>
        /// <param name="stackPanel">发送记录列表</param>
        /// <param name="currentPageTextBlock">当前页</param>
        /// <param name="jumpPageTextBox">跳转页文本</param>
        internal void RecordJumpPage(StackPanel stackPanel, TextBlock currentPageTextBlock, IntTextBox jumpPageTextBox)
        {
            // Same guard as the other record pager handlers; the target page is read from
            // jumpPageTextBox by PageSupport.
            if (!CanRecordPageTurning(stackPanel, currentPageTextBlock, jumpPageTextBox))
            {
                return;
            }

            //标记当前点击页码【总页数】
            int totalPage = (int)Math.Ceiling((float)_recordList.RecordElements.Count / (float)10);
            // The page count passed here is the upper bound PageSupport has for the jump target.
            _pageSupport.JumpPageChanged(stackPanel, currentPageTextBlock, jumpPageTextBox, totalPage, InitPieceRecordUI);
        }

        /// <summary>
        /// 清空弹幕记录
        /// </summary>
        /// <param name="recordStackPanel"></param>
        internal void ClearRecord(StackPanel recordStackPanel)
        {
            // Both the panel and the dialog helper must exist, even though the confirmation itself
            // goes through DialogBLL.
            if (recordStackPanel == null || _dialogSupport == null)
            {
                return;
            }

            // The clear runs only inside the confirmation callback; any answer other than Yes
            // leaves the memory, the file and the UI unchanged.
            BLL.DialogBLL.Question("确定清空吗？", "清空", "确定", "取消", (dr) =>
            {
                if (Calabash.Dialog.DialogResult.Yes == dr)
                {
                    // Memory is emptied first, so the file write that follows stores an empty
                    // list.
                    ClearRecordElements();
                    // The rows and pager are reset only after the file write succeeds.
                    if (!WriteRecordJsonToFile())
                    {
                        return;
                    }
                    //初始化UI
                    InitPieceRecordUI(recordStackPanel, 0);
                    //清除分页数据
                    if (refreshRecordNoneHandler != null)
                    {
                        // These handlers run directly on the thread the dialog callback uses, not
                        // through the dispatcher.
                        refreshRecordNoneHandler.Invoke(true);
                    }
                    if (refreshRecordCurrentPageHandler != null)
                    {
                        refreshRecordCurrentPageHandler.Invoke(1);
                    }
                    if (refreshRecordTotalPageHandler != null)
                    {
                        refreshRecordTotalPageHandler.Invoke(1);
                    }
                    if (refreshRecordJumpPageHandler != null)
                    {
                        refreshRecordJumpPageHandler.Invoke(1);
                    }
                }
            });

        }

        /// <summary>
        /// 强制刷新记录UI
        /// </summary>
        /// <param name="recordStackPanel">发送记录列表</param>
        internal void RefreshRecord(StackPanel recordStackPanel)
        {
            // Rewrites the history file and shows page one again; with no list loaded, nothing
            // happens.
            if (_recordList == null || _recordList.RecordElements == null)
            {
                return;
            }

            // Uses the same round-up formula: 11 records give 2 pages.
            int totalPage = (int)Math.Ceiling((float)_recordList.RecordElements.Count / (float)10);

            // The empty hint is hidden only when at least one record exists; it is never turned on
            // here.
            if (totalPage > 0 && refreshRecordNoneHandler != null)
            {
                refreshRecordNoneHandler.Invoke(false);
            }

            // With no records, nothing is written or re-bound, and the pager keeps whatever it
            // showed before.
            if (totalPage == 0)
            {
                return;
            }

            // This write is what stores status changes that RefreshSpeakStatus made only in
            // memory.
            if (!WriteRecordJsonToFile())
            {
                return;
            }

            // Always returns to the first page, whatever page was showing before.
            InitPieceRecordUI(recordStackPanel, 0);

            if (refreshRecordCurrentPageHandler != null)
            {
                refreshRecordCurrentPageHandler.Invoke(1);
            }
            // The jump box is reset to 1 together with the current-page display.
            if (refreshRecordJumpPageHandler != null)
            {
                refreshRecordJumpPageHandler.Invoke(1);
            }
            if (refreshRecordCurrentPageHandler != null)
            {
                refreshRecordCurrentPageHandler.Invoke(1);
            }
            if (refreshRecordTotalPageHandler != null)
            {
                refreshRecordTotalPageHandler.Invoke(totalPage);
            }
        }

        /// <summary>
        /// 写记录文件
        /// </summary>
        /// <returns>
        /// true写文件成功
        /// </returns>
        internal bool WriteRecordJsonToFile()
        {
            //判断写入条件
            if (_recordList == null || _recordList.RecordElements == null || string.IsNullOrEmpty(_recordPath))
            {
                // Returns false instead of throwing when there is nothing to write or no path to
                // write to.
                return false;
            }

            //写json文件
            try
            {
                // The whole list is serialized and the file is replaced each time; there are no
                // incremental appends.
                string json = CalabashTools.SerializeJson<RecordElementList>.ConvertJson(_recordList);
                // An empty serialization result counts as a failure, and the file is left
                // unchanged.
                if (string.IsNullOrEmpty(json))
                {
                    return false;
                }
                FileIO.Write2File(_recordPath, json);
                return true;
            }
            catch (Exception ex)
            {
                // Errors are logged and reported as false; callers that get false skip their UI
                // refresh.
                Logger.Instance().LogSpeakInfo(string.Format("WriteRecordJsonToFile发生错误：{0} {1}", ex, MethodBase.GetCurrentMethod().Name), "WriteRecordJsonToFile", MethodBase.GetCurrentMethod().Name);
                return false;
            }
        }

        #endregion

        #region 发送内容

        /// <summary>
        /// 初始化发送内容UI
        /// </summary>
        /// <param name="contentStackPanel">发送记录StackPanel</param>
        internal void InitContentUI(StackPanel contentStackPanel)
        {
            // A null panel skips everything, including row creation and the wiring of the button
            // handlers.
            if (contentStackPanel == null)
            {
                return;
            }

            //初始化十个SpeakContentElementViewModel
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
            {
                // Ten content rows, matching the divide-by-10 page math; InitPieceContentUI fills
                // panel children from index 2 onward, so these rows are bound only if they sit
                // after the panel's first two children.
                for (int i = 0; i < 10; i++)
                {
                    SpeakContentElementViewModel speakContentElementViewModel = new SpeakContentElementViewModel();
                    // Each row gets its button handlers once, here. Rows are reused across pages,
                    // so the handlers read the row's current contentElement at click time rather
                    // than capturing a single element.
                    ContentButtonChanged(speakContentElementViewModel, contentStackPanel);
                    if (addContentViewHandler != null)
                    {
                        addContentViewHandler.Invoke(speakContentElementViewModel);
                    }
                    speakContentElementViewModel.Visibility = Visibility.Collapsed;//初始化Visibility
                }
            }));

            //分页数据
            //初始化分页信息
            int indexMin = 0;
            // Rows are created even when no content list is loaded; in that case only the paging
            // setup is skipped.
            if (_contentList == null || _contentList.ContentElements == null)
            {
                return;
            }

            //绑定数据
            InitPieceContentUI(contentStackPanel, indexMin);

            // For example, 7 contents give ceil(0.7) = 1 page, and 0 contents give 0, which is
            // replaced by 1 below.
            int totalPage = (int)Math.Ceiling((float)_contentList.ContentElements.Count / (float)10);
            if (totalPage == 0)
            {
                // The empty hint is queued on the dispatcher, like the row creation above, so it
                // runs after the rows exist.
                Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
                {
                    if (refreshContentNoneHandler != null)
                    {
                        refreshContentNoneHandler.Invoke(true);
                    }
                }));
                totalPage = 1;
            }

            // InitContentUI always starts on page 1, whatever page was showing before.
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
            {
                if (refreshContentCurrentPageHandler != null)
                {
                    refreshContentCurrentPageHandler.Invoke(1);
                }
                if (refreshContentTotalPageHandler != null)
                {
                    refreshContentTotalPageHandler.Invoke(totalPage);
                }
            }));

        }

        /// <summary>
        /// 首页
        /// </summary>
        /// <param name="stackPanel">发送内容列表</param>
        /// <param name="currentPageTextBlock">当前页</param>
        /// <param name="jumpPageTextBox">跳转页文本</param>
        internal void ContentFirstPage(StackPanel stackPanel, TextBlock currentPageTextBlock, IntTextBox jumpPageTextBox)
        {
            // On success, the check guarantees _pageSupport and _contentList.ContentElements are
            // non-null for the page math.
            if (!CanContentPageTurning(stackPanel, currentPageTextBlock, jumpPageTextBox))
            {
                return;
            }

            int totalPage = (int)Math.Ceiling((float)_contentList.ContentElements.Count / (float)10);
            // InitPieceContentUI is the re-binding callback and receives the index of the page's
            // first content.
            _pageSupport.FirstPageChanged(stackPanel, currentPageTextBlock, jumpPageTextBox, totalPage, InitPieceContentUI);

        }

        /// <summary>
        /// 上一页
        /// </summary>
        /// <param name="stackPanel">发送内容列表</param>
        /// <param name="currentPageTextBlock">当前页</param>
        /// <param name="jumpPageTextBox">跳转页文本</param>
        internal void ContentPreviousPage(StackPanel stackPanel, TextBlock currentPageTextBlock, IntTextBox jumpPageTextBox)
        {
            // Same guard as the other content pager handlers.
            if (!CanContentPageTurning(stackPanel, currentPageTextBlock, jumpPageTextBox))
            {
                return;
            }

            int totalPage = (int)Math.Ceiling((float)_contentList.ContentElements.Count / (float)10);
            // The page count is taken from the live list, so items just added or deleted are
            // included.
            _pageSupport.PreviousPageChanged(stackPanel, currentPageTextBlock, jumpPageTextBox, totalPage, InitPieceContentUI);
        }

        /// <summary>
        /// 下一页
        /// </summary>
        /// <param name="stackPanel">发送内容列表</param>
        /// <param name="currentPageTextBlock">当前页</param>
        /// <param name="jumpPageTextBox">跳转页文本</param>
        internal void ContentNextPage(StackPanel stackPanel, TextBlock currentPageTextBlock, IntTextBox jumpPageTextBox)
        {
            // Same guard as the other content pager handlers.
            if (!CanContentPageTurning(stackPanel, currentPageTextBlock, jumpPageTextBox))
            {
                return;
            }

            int totalPage = (int)Math.Ceiling((float)_contentList.ContentElements.Count / (float)10);
            // The five content pager methods differ only in the PageSupport method they call.
            _pageSupport.NextPageChanged(stackPanel, currentPageTextBlock, jumpPageTextBox, totalPage, InitPieceContentUI);
        }

        /// <summary>
        /// 尾页
        /// </summary>
        /// <param name="stackPanel">发送内容列表</param>
        /// <param name="currentPageTextBlock">当前页</param>
        /// <param name="jumpPageTextBox">跳转页文本</param>
        internal void ContentLastPage(StackPanel stackPanel, TextBlock currentPageTextBlock, IntTextBox jumpPageTextBox)
        {
            // Same guard as the other content pager handlers.
            if (!CanContentPageTurning(stackPanel, currentPageTextBlock, jumpPageTextBox))
            {
                return;
            }

            int totalPage = (int)Math.Ceiling((float)_contentList.ContentElements.Count / (float)10);
            // For 30 contents the last page is 3, and its first index is 20.
            _pageSupport.LastPageChanged(stackPanel, currentPageTextBlock, jumpPageTextBox, totalPage, InitPieceContentUI);
        }

        /// <summary>
        /// 跳转页
        /// </summary>
        /// <param name="stackPanel">发送内容列表</param>
        /// <param name="currentPageTextBlock">当前页</param>
        /// <param name="jumpPageTextBox">跳转页文本</param>
        internal void ContentJumpPage(StackPanel stackPanel, TextBlock currentPageTextBlock, IntTextBox jumpPageTextBox)
        {
            // Same guard as the other content pager handlers.
            if (!CanContentPageTurning(stackPanel, currentPageTextBlock, jumpPageTextBox))
            {
                return;
            }

            int totalPage = (int)Math.Ceiling((float)_contentList.ContentElements.Count / (float)10);
            // An empty contents list passes 0 as the page count to PageSupport.
            _pageSupport.JumpPageChanged(stackPanel, currentPageTextBlock, jumpPageTextBox, totalPage, InitPieceContentUI);
        }

        /// <summary>
        /// 显式弹幕发送方法
        /// </summary>
        /// <param name="speakContent">弹幕文本</param>
        /// <param name="weight">权重</param>
        internal void SendSpecifics(string speakContent, int weight = 50)
        {
            //加入弹幕记录
            RecordElement speakRecordElement = new RecordElement();
            // The record is built before the null check below; if there is no history list, the
            // message is neither recorded nor sent.
            speakRecordElement.SpeakRecordContent = speakContent;
            // The time is a whole-second stamp from DateTimeBLL.
            speakRecordElement.SpeakRecordTime = DateTimeBLL.CurrentSecondStamp();
            // Every new record starts with the in-progress status; RefreshSpeakStatus replaces it
            // with the result string later.
            speakRecordElement.SpeakRecordStatus = Encrypt.TEXT("发送中");
            // A fresh Guid is the request id that links the asynchronous result back to this
            // record.
            speakRecordElement.Guid = Guid.NewGuid().ToString();

            if (_recordList == null || _recordList.RecordElements == null)
            {
                return;
            }

            // The newest record goes to index 0, so the first page always shows the latest sends.
            lock (_recordList.RecordElements)//插入元素
            {
                _recordList.RecordElements.Insert(0, speakRecordElement);
            }

            int count = _recordList.RecordElements.Count;
            // Items are inserted one at a time, so dropping one item is enough: with 100 records,
            // an insert makes 101 and the entry at index 100, the oldest, is removed.
            if (count > 100)//只保存前100个
            {
                lock (_recordList.RecordElements)//删除元素
                {
                    _recordList.RecordElements.RemoveAt(count - 1);
                }
            }

            //发送弹幕
            if (Distribute.ClientProxy.Instance() == null)
            {
                return;
            }
            // RefreshSpeakStatus is passed as the result callback. It only changes the record in
            // memory, so the file keeps the in-progress status until the next
            // WriteRecordJsonToFile.
            ClientProxy.Instance().SendDanum(speakRecordElement.SpeakRecordContent, speakRecordElement.Guid, weight, RefreshSpeakStatus);
        }

        /// <summary>
        /// 刷新发送内容UI
        /// </summary>
        /// <param name="contentStackPanel">发送内容列表</param>
        internal void RefreshContent(StackPanel contentStackPanel)
        {
            // Re-binds the contents page after a delete, keeping the user on the same page where
            // possible.
            if (contentStackPanel == null || _contentList == null || _contentList.ContentElements == null)
            {
                return;
            }

            //获取当前页码
            int currentPage = 1;
            // Without the getter the page defaults to 1.
            if (getContentCurrentPageHandler != null)
            {
                currentPage = getContentCurrentPageHandler.Invoke();
            }

            //总页数
            int totalPage = (int)Math.Ceiling((float)_contentList.ContentElements.Count / (float)10);

            //删除后判断是否当前页发生变化没有数据了
            int indexMin = (currentPage - 1) * 10;
            // Steps back one page when the page now lies past the end. For example, with 21 items
            // the user is on page 3 at index 20; deleting one leaves 20, so index 20 >= 20 and the
            // view moves to page 2, starting at index 10. Page 1 never steps back, because its
            // index is 0.
            if (indexMin != 0 && indexMin >= _contentList.ContentElements.Count)
            {
                currentPage--;
                indexMin = (currentPage - 1) * 10;
            }

            // The empty-list case still runs this bind, which collapses every row.
            InitPieceContentUI(contentStackPanel, indexMin);

            // The page count was computed after the delete; an empty list turns on the hint and
            // reports one page.
            if (totalPage == 0)
            {
                if (refreshContentNoneHandler != null)
                {
                    refreshContentNoneHandler.Invoke(true);
                }
                totalPage = 1;
            }

            if (refreshContentCurrentPageHandler != null)
            {
                // The current page and the jump box are set to the same value, possibly one lower
                // than before.
                refreshContentCurrentPageHandler.Invoke(currentPage);
            }

            if (refreshContentJumpPageHandler != null)
            {
                refreshContentJumpPageHandler.Invoke(currentPage);
            }

            if (refreshContentTotalPageHandler != null)
            {
                refreshContentTotalPageHandler.Invoke(totalPage);
            }
        }

        /// <summary>
        /// 发送键盘触发的内容
        /// </summary>
        /// <param name="keyArray">一组键盘热键</param>
        internal void SendKeyboardSpeak(int[] keyArray)
        {
            // Called with the pressed key codes; settings are needed for the random-suffix
            // options.
            if (_contentList == null || _contentList.ContentElements == null || _settings == null || keyArray == null)
            {
                return;
            }

            for (int i = 0; i < _contentList.ContentElements.Count; i++)
            {
                ContentElement contentElement = _contentList.ContentElements[i];
                // Join keeps each pressed key that has an equal key in the element's list. If the
                // lengths match and every pressed key was found, the combinations are equal in any
                // order: pressed {17, 65} against stored {65, 17} joins 2 keys, with lengths 2 and
                // 2, so it matches.
                IEnumerable<int> ie = keyArray.Join(contentElement.KeyList.ToArray(), a => a, b => b, (a, b) => a);
                // A disabled element (SpeakStatus false) never fires, even if its keys match.
                if (keyArray.Length == contentElement.KeyList.ToArray().Length && ie.Count() == keyArray.Length && contentElement.SpeakStatus)
                {
                    //发送文本
                    string speakContent = contentElement.SpeakContent;

                    //添加随机后缀
                    bool isRandsuf = _settings.FindSpeakContentRandSuf();
                    // The suffix settings are read on every keypress, so changes take effect
                    // without a reload.
                    string randomSuffixKey = _settings.FindSpeakGiftRandomSuffixKey();
                    // The random word is appended directly, with no separator.
                    speakContent += GetRandSuf(isRandsuf, randomSuffixKey);
                    //显式发送
                    SendSpecifics(speakContent);
                    // Only the first matching element in list order is sent, even if several share
                    // the same combination.
                    break;//发送成功一次即可退出
                }
            }
        }

        /// <summary>
        /// 获取随机词
        /// </summary>
        /// <param name="isRandsuf">是否启用</param>
        /// <param name="randomSuffixKey">随机词库键</param>
        /// <returns>随机词</returns>
        internal string GetRandSuf(bool isRandsuf, string randomSuffixKey)
        {
            // The word file name is resolved only when the suffix option is on.
            string fileName = string.Empty;
            if (isRandsuf)
            {
                Dictionary<string, string> sufDict = GetRandSufDic();
                // A known key maps to its listed file; any other key is turned into a file name by
                // appending .scel to it.
                if (sufDict.ContainsKey(randomSuffixKey))
                {
                    fileName = sufDict[randomSuffixKey];
                }
                else
                {
                    fileName = Encrypt.TEXT(randomSuffixKey + ".scel");
                }
            }
            // The resolved name goes to the shared word store, which picks the word.
            return ws.RandomWord(fileName);
        }

        /// <summary>
        /// 获取随机词库字典
        /// </summary>
        /// <returns>
        /// 随机词库字典
        /// </returns>
        internal Dictionary<string, string> GetRandSufDic()
        {
            // A new dictionary is built on every call; keys are the names used by the suffix
            // setting and values are word-file names.
            Dictionary<string, string> sufDict = new Dictionary<string, string>();
            sufDict.Add("猴年祝福语", "猴年祝福语.txt");
            sufDict.Add("二次元", "二次元.txt");
            sufDict.Add("颜文字", "颜文字.txt");
            sufDict.Add("菜名", "菜名.txt");
            sufDict.Add("英雄风暴", "风暴英雄.scel");
            sufDict.Add("Dota2", "DOTA2.scel");
            return sufDict;
        }

        /// <summary>
        /// 添加定时器
        /// </summary>
        /// <param name="contentStackPanel">发送内容列表</param>
        /// <param name="timeBorder">定时器Border</param>
        /// <param name="hotkeyBorder">热键Border</param>
        internal void AddTime(StackPanel contentStackPanel, Border timeBorder, Border hotkeyBorder)
        {
            // Opens the time-based add form; all three controls are required.
            if (contentStackPanel == null || timeBorder == null || hotkeyBorder == null)
            {
                return;
            }

            //判断添加文本框【时间】或【热键】中有无正在添加的
            if (timeBorder.Visibility.Equals(Visibility.Visible) || hotkeyBorder.Visibility.Equals(Visibility.Visible))
            {
                BLL.DialogBLL.Warning("添加中无法再添加，请完成添加后重试", "警告", true);
                return;
            }

            // Starts at index 2 because the panel's first two children are not content rows; a
            // child that isn't a content row ends the method without opening the form.
            for (int i = 2; i < contentStackPanel.Children.Count; i++)
            {
                SpeakContentElementViewModel viewModel = contentStackPanel.Children[i] as SpeakContentElementViewModel;
                if (viewModel == null)
                {
                    return;
                }

                // The last row is hidden while the form is open. AddContentCancel shows it again
                // when the page was full, and a confirmed add re-binds the rows.
                if (viewModel.Visibility == Visibility.Visible)
                {
                    if (i == contentStackPanel.Children.Count - 1)
                    {
                        viewModel.Visibility = Visibility.Collapsed;
                    }
                }

                // Any visible row in edit mode blocks adding. The last row is collapsed before
                // this check, so it is not tested.
                if (viewModel.Visibility == Visibility.Visible)
                {
                    if (viewModel.isEditor)
                    {
                        BLL.DialogBLL.Warning("编辑中无法添加，请完成编辑后重试", "警告", true);
                        return;
                    }
                }
            }

            // All form and pager changes are queued on the dispatcher.
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
            {
                //改变指定【添加弹幕时间】按钮的状态
                if (changeAddTimeButtonStyleHandler != null)
                {
                    changeAddTimeButtonStyleHandler.Invoke(false);
                }

                //清空定时器时间文本框信息
                if (clearAddTimeHandler != null)
                {
                    clearAddTimeHandler.Invoke();
                }
                if (clearAddSecondHandler != null)
                {
                    clearAddSecondHandler.Invoke();
                }

                //重置定时器时间
                if (refreshAddTimeTextBoxHandler != null)
                {
                    // The time box is reset to the current moment so the user edits from now.
                    refreshAddTimeTextBoxHandler.Invoke(DateTime.Now);
                }

                //显式定时器Border
                if (refreshTimeBorderVisibilityHandler != null)
                {
                    refreshTimeBorderVisibilityHandler.Invoke(true);
                }

                // The empty hint is hidden while the form is on screen, even if the list is empty.
                if (refreshContentNoneHandler != null)
                {
                    refreshContentNoneHandler.Invoke(false);
                }

                //隐藏内容列表页相关控件
                ChangePageControlsStyle(false);
            }));
        }

        /// <summary>
        /// 添加键盘热键
        /// </summary>
        /// <param name="contentStackPanel">发送内容列表</param>
        /// <param name="timeBorder">定时器Border</param>
        /// <param name="hotkeyBorder">热键Border</param>
        internal void AddKeyBoard(StackPanel contentStackPanel, Border timeBorder, Border hotkeyBorder)
        {
            // Hotkey counterpart of AddTime: the same checks, but warnings go through
            // _dialogSupport.
            if (contentStackPanel == null || timeBorder == null || hotkeyBorder == null)
            {
                return;
            }

            //判断添加文本框【时间】或【热键】中有无正在添加的
            if (hotkeyBorder.Visibility.Equals(Visibility.Visible) || timeBorder.Visibility.Equals(Visibility.Visible))
            {
                // Without the dialog helper, an already open form does not block this method.
                if (_dialogSupport != null)
                {
                    _dialogSupport.AddWarning();
                    return;
                }
            }

            //判断是否有正在编辑中
            for (int i = 2; i < contentStackPanel.Children.Count; i++)
            {
                // Children before index 2 are not content rows; a child that isn't a content row
                // stops the method.
                SpeakContentElementViewModel viewModel = contentStackPanel.Children[i] as SpeakContentElementViewModel;
                if (viewModel == null)
                {
                    return;
                }

                // As in AddTime, the last row is hidden to make room while the form is open.
                if (viewModel.Visibility == Visibility.Visible)
                {
                    if (i == contentStackPanel.Children.Count - 1)
                    {
                        viewModel.Visibility = Visibility.Collapsed;
                    }
                }

                // A row in edit mode (isEditor) shows a warning and blocks opening the form.
                if (viewModel.Visibility == Visibility.Visible)
                {
                    if (viewModel.isEditor)
                    {
                        if (_dialogSupport != null)
                        {
                            _dialogSupport.EditorWarning();
                        }

                        return;
                    }
                }
            }

            // Queued on the dispatcher like the time form.
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
            {
                //改变指定【添加键盘按键】按钮的状态
                if (changeAddKeyboardButtonStyleHandler != null)
                {
                    changeAddKeyboardButtonStyleHandler.Invoke(false);
                }

                //清空添加键盘按键文本框信息
                if (clearAddKeyboardContentHandler != null)
                {
                    clearAddKeyboardContentHandler.Invoke();
                }

                //清空热键文本框信息
                if (clearAddKeyboardHandler != null)
                {
                    // Both the content text and the hotkey box start empty for the new entry.
                    clearAddKeyboardHandler.Invoke();
                }

                //显式热键Border
                if (refreshKeyboardBorderHandler != null)
                {
                    refreshKeyboardBorderHandler.Invoke(true);
                }

                // The paging controls are disabled by the call that follows, so the page can't
                // change while the form is open.
                if (refreshContentNoneHandler != null)
                {
                    refreshContentNoneHandler.Invoke(false);
                }

                //隐藏内容列表页相关控件
                ChangePageControlsStyle(false);
            }));
        }

        /// <summary>
        /// 取消添加发送内容
        /// </summary>
        /// <param name="stackPanel">发送内容列表</param>
        internal void AddContentCancel(StackPanel stackPanel)
        {
            // Closes whichever add form is open and restores the buttons and paging.
            if (stackPanel == null || _contentList == null || _contentList.ContentElements == null)
            {
                return;
            }

            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
            {
                //隐藏定时器Border
                if (refreshTimeBorderVisibilityHandler != null)
                {
                    refreshTimeBorderVisibilityHandler.Invoke(false);
                }

                //隐藏热键Border
                if (refreshKeyboardBorderHandler != null)
                {
                    refreshKeyboardBorderHandler.Invoke(false);
                }

                //还原定时发送按钮
                if (changeAddTimeButtonStyleHandler != null)
                {
                    changeAddTimeButtonStyleHandler.Invoke(true);
                }

                //还原键盘热键按钮
                if (changeAddKeyboardButtonStyleHandler != null)
                {
                    changeAddKeyboardButtonStyleHandler.Invoke(true);
                }

                //取消后显式内容列表页相关控件
                ChangePageControlsStyle(true);


                // An empty list shows the empty hint again once the form closes.
                if (_contentList.ContentElements.Count == 0)
                {
                    if (refreshContentNoneHandler != null)
                    {
                        refreshContentNoneHandler.Invoke(true);
                    }

                    if (refreshContentNoneHandler != null)
                    {
                        refreshContentNoneHandler.Invoke(true);
                    }
                }
            }));

            //判断当前页里面是否有隐藏的spe控件
            int currentPage = 0;
            // Defaults to page 0 if the getter is missing, which is lower than any real page.
            if (getContentCurrentPageHandler != null)
            {
                currentPage = getContentCurrentPageHandler.Invoke();
            }

            // Shows the last row again (hidden by AddTime/AddKeyBoard) only when the current page
            // is full: either a page before the last, or the last page when the count divides by
            // 10. With 25 items, page 2 of 3 restores it and page 3 (5 items) does not; with 30
            // items, page 3 restores it.
            double totalPage = Math.Ceiling((float)_contentList.ContentElements.Count / (float)10);
            int length = stackPanel.Children.Count;
            if (currentPage < totalPage || ((currentPage == totalPage) && (_contentList.ContentElements.Count % 10 == 0)))
            {
                // The last child of the panel is taken to be the tenth row.
                SpeakContentElementViewModel viewModel = stackPanel.Children[length - 1] as SpeakContentElementViewModel;
                if (viewModel == null)
                {
                    return;
                }
                viewModel.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// 确认添加键盘热键
        /// </summary>
        /// <param name="contentStackPanel">发送内容列表</param>
        /// <param name="speakKeyboardContentTextBox">键盘热键文本</param>
        /// <param name="keyboardTextBox">热键文本</param>
        internal void AddContentKeyBoardConfirm(StackPanel contentStackPanel, TextBox speakKeyboardContentTextBox, HotkeyTextBox keyboardTextBox)
        {
            // All inputs and the dialog helper must be present; otherwise the click does nothing.
            if (contentStackPanel == null || speakKeyboardContentTextBox == null || keyboardTextBox == null || _contentList == null || _contentList.ContentElements == null || _dialogSupport == null)
            {
                return;
            }

            // Validation order is fixed: empty text, duplicate text, empty hotkey, hotkey already
            // in use. The first failure shows its warning and stops.
            if (string.IsNullOrEmpty(speakKeyboardContentTextBox.Text))
            {
                _dialogSupport.SpeakEmptyWarning();
                return;
            }

            // Duplicates are found by exact match of the trimmed text against every stored
            // content, whatever its type.
            if (IsSpeakRepeat(speakKeyboardContentTextBox.Text.Trim()))
            {
                _dialogSupport.SpeakRepeatWarning();
                return;
            }

            // A box showing the no-key placeholder counts as empty; a combination already in use
            // is rejected by HotKeyBLL before anything is stored.
            string hotkey = keyboardTextBox.Text.Trim();
            if (string.IsNullOrEmpty(hotkey) || hotkey.Equals(Encrypt.TEXT("空")))
            {
                _dialogSupport.HotkeyEmptyWarning();
                return;
            }

            //遍历热键是否有相同的
            if (DanmuPro.BLL.HotKeyBLL.IsHotKeyExsit(hotkey))
            {
                _dialogSupport.HotkeyRepeatWarning();
                return;
            }

            //添加弹幕热键
            ContentElement contentElement = new ContentElement();
            // Text is stored trimmed, which keeps IsSpeakRepeat comparisons on trimmed values.
            contentElement.SpeakContent = speakKeyboardContentTextBox.Text.Trim();
            contentElement.SpeakKeyboard = hotkey;
            // The type is stored as the enum member's name; the edit handler compares speakType
            // with this same string to choose time or hotkey editing.
            contentElement.SpeakType = Convert.ToString(SpeakType.keyboard);
            contentElement.SpeakStatus = true;

            //注册热键
            ContentRegisterHotKey(keyboardTextBox, contentElement);
            // ContentRegisterHotKey, called just before this, has filled the element's KeyList,
            // which SendKeyboardSpeak later matches against pressed keys.
            lock (_contentList.ContentElements)
            {
                _contentList.ContentElements.Add(contentElement);
            }
            // The rows and form controls are refreshed only after the file is written.
            if (!WriteContentJsonToFile())
            {
                return;
            }

            //获取当前页码
            int currentPage = 0;
            // Page 0 is used when the getter is missing.
            if (getContentCurrentPageHandler != null)
            {
                currentPage = getContentCurrentPageHandler.Invoke();
            }

            // The page count includes the item just added.
            double totalPage = Math.Ceiling((float)_contentList.ContentElements.Count / (float)10);

            //刷新ViewModel
            RefreshContentElementViewModel(contentStackPanel, contentElement, currentPage, totalPage);

            //刷新ContentUserControls
            RefreshContentUserControls();
        }

        /// <summary>
        /// 确认添加发送时间
        /// </summary>
        /// <param name="contentStackPanel">发送内容列表</param>
        /// <param name="addTimeContentTextBox">发送时间文本</param>
        /// <param name="addTimeTextBox">发送时间</param>
        /// <param name="addSecondTextBox">发送间隔</param>
        internal void AddSpeakContentTimeConfirm(StackPanel contentStackPanel, TextBox addTimeContentTextBox, DateTimeTextBox addTimeTextBox, IntTextBox addSecondTextBox)
        {
            // All controls, the list and the dialog helper must be present; otherwise the click
            // does nothing.
            if (contentStackPanel == null || addTimeContentTextBox == null || addTimeTextBox == null || addSecondTextBox == null || _contentList == null || _contentList.ContentElements == null || _dialogSupport == null)
            {
                return;
            }
            if (string.IsNullOrEmpty(addTimeContentTextBox.Text))
            {
                _dialogSupport.SpeakEmptyWarning();
                return;
            }

            if (IsSpeakRepeat(addTimeContentTextBox.Text.Trim()))
            {
                _dialogSupport.SpeakRepeatWarning();
                return;
            }

            if (string.IsNullOrEmpty(addTimeTextBox.Text))
            {
                _dialogSupport.SpeakTimeEmptyWarning();
                return;
            }
            if (string.IsNullOrEmpty(addSecondTextBox.Text))
            {
                _dialogSupport.SpeakSecondEmptyWarning();
                return;
            }
            // The repeat interval must be at least 20: 20 passes and 19 is rejected.
            if (Convert.ToInt32(addSecondTextBox.Text) < 20)
            {
                _dialogSupport.SpeakSecondNoSatisfyWarning();
                return;
            }

            //添加弹幕时间
            ContentElement contentElement = new ContentElement();
            contentElement.SpeakType = Convert.ToString(SpeakType.time);
            contentElement.SpeakContent = addTimeContentTextBox.Text.Trim();
            contentElement.SpeakTime = addTimeTextBox.Text.Trim();
            int speakSecond = 0;
            // The interval box was already converted above, so this parse sees the same number.
            int.TryParse(addSecondTextBox.Text.Trim(), out speakSecond);
            contentElement.SpeakSecond = speakSecond;
            contentElement.SpeakStatus = true;

            //已经过掉的时间不发送
            string timeNow = DateTimeBLL.GetTimeHHMMSSByDateTime2(Convert.ToDateTime(contentElement.SpeakTime));//设置的值
            // Both times are reduced to HH:mm:ss, so only the time of day is compared. A time of
            // 20:00:00 set at 19:30:00 is later, so CanSend becomes true; a time of 09:00:00 set
            // at 19:30:00 leaves CanSend unchanged.
            string speakTimeNow = DateTimeBLL.GetTimeHHMMSSNow();//现在时间
            if (DateTime.Compare(Convert.ToDateTime(timeNow), Convert.ToDateTime(speakTimeNow)) > 0)
            {
                contentElement.CanSend = true;
            }

            // Appended at the end, so a new content always lands on the last page.
            lock (_contentList.ContentElements)
            {
                _contentList.ContentElements.Add(contentElement);
            }
            if (!WriteContentJsonToFile())
            {
                return;
            }

            //获取当前页码
            int currentPage = 0;
            // Page 0 is used when the getter is missing.
            if (getContentCurrentPageHandler != null)
            {
                currentPage = getContentCurrentPageHandler.Invoke();
            }

            double totalPage = Math.Ceiling((float)_contentList.ContentElements.Count / (float)10);

            //刷新ViewModel
            RefreshContentElementViewModel(contentStackPanel, contentElement, currentPage, totalPage);

            //刷新ContentUserControls
            RefreshContentUserControls();
        }

        #endregion

        #region 核心分页方法

        /// <summary>
        /// 初始化单页发送记录UI
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="indexMin">当前页第一个数据在整个数据源中的位置</param>
        private void InitPieceRecordUI(object sender, int indexMin)
        {
            // Fills the record rows for one page; the sender must be the record StackPanel.
            if (sender == null || _recordList == null || _recordList.RecordElements == null)
            {
                return;
            }

            StackPanel speakRecordStackPanel = sender as StackPanel;
            if (speakRecordStackPanel == null)
            {
                return;
            }

            // A local copy is advanced inside the queued delegate, so each shown row takes the
            // next record.
            int startIndex = indexMin;
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
            {
                // Walks every child: each record row gets the next record and its 1-based
                // position, or collapses once the records run out. Starting at 20 with 23 records,
                // the first three rows show positions 21 to 23 and the rest collapse.
                for (int i = 0; i < speakRecordStackPanel.Children.Count; i++)
                {
                    SpeakRecordElementViewModel viewModel = speakRecordStackPanel.Children[i] as SpeakRecordElementViewModel;
                    if (viewModel != null)
                    {
                        // The count is read when the delegate runs, so records added in between
                        // are included.
                        if (startIndex >= _recordList.RecordElements.Count)
                        {
                            viewModel.Visibility = Visibility.Collapsed;
                        }
                        else
                        {
                            RecordElement element = _recordList.RecordElements[startIndex];
                            viewModel.RefreshModel(element);
                            viewModel.OrderNumTextBlock.Text = (++startIndex).ToString();
                            viewModel.Visibility = Visibility.Visible;
                        }
                    }
                }
            }));
        }

        #endregion

        #region 发送记录方法

        /// <summary>
        /// 初始化发送记录
        /// </summary>
        private void InitRecord()
        {
            // Without settings, nothing is loaded and _recordList stays as it was.
            if (_settings == null)
            {
                return;
            }

            // The saved path is read first; an empty one means no record file has been set up yet.
            InitRecordPath();
            // When no path was saved, a new empty file is made and its path is saved to the
            // settings; reading the path again picks up whatever the settings now hold.
            if (SuccessCreateRecordFile())
            {
                _recordList = new RecordElementList();
                InitRecordPath();
            }
            else
            {
                // An existing path is read as JSON; a null result means the file could not be
                // turned into a list, so CreateFile is called on the path and the history starts
                // empty.
                _recordList = ReadRecord(_recordPath);
                if (_recordList == null)
                {
                    FileIO.CreateFile(_recordPath);
                    _recordList = new RecordElementList();
                }
            }
        }

        /// <summary>
        /// 初始化发送记录路径
        /// </summary>
        private void InitRecordPath()
        {
            if (_settings == null)
            {
                return;
            }

            _recordPath = _settings.FindSpeakRecordPath();
        }

        /// <summary>
        /// 成功创建发送记录文件[新用户，没有创建文件]
        /// </summary>
        /// <returns>
        /// true成功[调用此方法后需要在调用找发送记录文件路径方法]，false失败
        /// </returns>
        private bool SuccessCreateRecordFile()
        {
            // Returns true only when a new file was made; false means either a path already
            // existed or creation failed.
            if (_settings == null)
            {
                return false;
            }

            try
            {
                // This branch runs only for an empty saved path; an existing path is never
                // replaced here.
                if (string.IsNullOrEmpty(_recordPath))
                {
                    string jsonFileName = string.Format(Encrypt.TEXT("speakrecord_{0}.json"), AppBLL.GetGuidPrefix());
                    // The file goes under the application-data folder. Files in that folder
                    // selected by the record prefix are passed to DeleteFileByName, and then the
                    // new file, whose name includes GetGuidPrefix, is created there.
                    string appPath = Path.Combine(DirectoryBLL.ApplicationDataDirectory, Encrypt.TEXT("Calabash"), Encrypt.TEXT("DanmuPro"));

                    //清空错误文件
                    FileIO.DeleteFileByName(appPath, Encrypt.TEXT("speakrecord"));

                    DirectoryBLL.CreateFolder(appPath);

                    _recordPath = Path.Combine(appPath, Encrypt.TEXT(jsonFileName));
                    FileIO.CreateFile(_recordPath);

                    if (_settings != null)
                    {
                        _settings.SaveSpeakRecordPath(_recordPath);
                    }
                    // The caller must read the path again from settings after a true result.
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                // Any failure in the file or settings steps is logged and reported as false.
                Logger.Instance().LogSpeakInfo(string.Format("SuccessCreateRecordFile发生错误：{0} {1}", ex, MethodBase.GetCurrentMethod().Name), "SuccessCreateRecordFile", MethodBase.GetCurrentMethod().Name);
                return false;
            }
        }

        /// <summary>
        /// 读文件发送记录列表
        /// </summary>
        /// <param name="jsonFileName">json文件名</param>
        /// <returns>
        /// 发送记录列表
        /// </returns>
        private RecordElementList ReadRecord(string jsonFileName)
        {
            // An empty path yields null, which InitRecord treats like an unreadable file.
            if (string.IsNullOrEmpty(jsonFileName))
            {
                return null;
            }

            // The file's text is turned into a list by SerializeJson; InitRecord handles a null
            // result.
            return CalabashTools.SerializeJson<RecordElementList>.Instance(FileIO.ReadFromFile(jsonFileName));
        }

        /// <summary>
        /// 清空历史发送记录
        /// </summary>
        private void ClearRecordElements()
        {
            // Only the memory is cleared; the caller writes the file.
            if (_recordList == null || _recordList.RecordElements == null)
            {
                return;
            }
            _recordList.RecordElements.Clear();
        }

        /// <summary>
        /// 判断发送记录控件是否可以翻页
        /// </summary>
        /// <param name="stackPanel">发送记录列表</param>
        /// <param name="currentPageTextBlock">当前页</param>
        /// <param name="jumpPageTextBox">跳转页文本</param>
        /// <returns>
        /// true可以
        /// </returns>
        private bool CanRecordPageTurning(StackPanel stackPanel, TextBlock currentPageTextBlock, IntTextBox jumpPageTextBox)
        {
            // Returns true only when the pager helper, the list and all three pager controls
            // exist.
            if (_pageSupport == null || _recordList == null || _recordList.RecordElements == null || stackPanel == null || currentPageTextBlock == null || jumpPageTextBox == null)
            {
                return false;
            }
            return true;
        }

        #endregion

        #region 发送内容方法

        /// <summary>
        /// 核心分页事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="indexMin">满足条件的最小值</param>
        private void InitPieceContentUI(object sender, int indexMin)
        {
            // Fills the content rows for one page; the sender must be the contents StackPanel.
            if (sender == null || _contentList == null || _contentList.ContentElements == null)
            {
                return;
            }

            StackPanel speakContentStackPanel = sender as StackPanel;
            if (speakContentStackPanel == null)
            {
                return;
            }

            // The copied index advances inside the delegate, so each shown row takes the next
            // content.
            int startIndex = indexMin;
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
            {
                // Starts at child 2, skipping the panel's first two children. Starting at 10 with
                // 14 contents, rows show positions 11 to 14 and the remaining rows collapse.
                for (int i = 2; i < speakContentStackPanel.Children.Count; i++)
                {
                    SpeakContentElementViewModel viewModel = speakContentStackPanel.Children[i] as SpeakContentElementViewModel;
                    if (viewModel != null)
                    {
                        if (startIndex >= _contentList.ContentElements.Count)
                        {
                            viewModel.Visibility = Visibility.Collapsed;
                        }
                        else
                        {
                            ContentElement element = _contentList.ContentElements[startIndex];
                            // The shown position is one-based, so the first content on page 2 is
                            // numbered 11.
                            viewModel.SpeakOrderNumTextBox.Text = (++startIndex).ToString();
                            viewModel.RefreshModel(element);
                            viewModel.Visibility = Visibility.Visible;
                        }
                    }
                }
            }));
        }

        /// <summary>
        /// 初始化发送内容
        /// </summary>
        private void InitContent()
        {
            // Without settings, nothing is loaded.
            if (_settings == null)
            {
                return;
            }
            // Uses the same find-or-create sequence as InitRecord, applied to the contents file.
            InitContentPath();
            if (SuccessCreateContentFile())
            {
                _contentList = new ContentElementList();
                InitContentPath();
            }
            else
            {
                // A null result from ReadContent leads to CreateFile on the path and an empty
                // list.
                _contentList = ReadContent();
                if (_contentList == null)
                {
                    FileIO.CreateFile(_contentPath);
                    _contentList = new ContentElementList();
                }
            }
            // The parameterless overload resets each content's send flags against the current time
            // of day.
            RefreshContent();
        }

        /// <summary>
        /// 初始化发送内容路径
        /// </summary>
        private void InitContentPath()
        {
            if (_settings == null)
            {
                return;
            }

            _contentPath = _settings.FindSpeakContentPath();
        }

        /// <summary>
        /// 刷新发送内容
        /// </summary>
        private void RefreshContent()
        {
            // Resets the send-state flags of each loaded content.
            if (_contentList == null || _contentList.ContentElements == null)
            {
                return;
            }

            for (int i = 0; i < _contentList.ContentElements.Count; i++)
            {
                ContentElement contentElement = _contentList.ContentElements[i];
                try
                {
                    // The stored time is parsed with invariant formatting and cut to HH:mm:ss, so
                    // the date part is dropped.
                    string timeNow = Convert.ToDateTime(contentElement.SpeakTime, System.Globalization.DateTimeFormatInfo.InvariantInfo).ToString("HH:mm:ss");
                    string speakTimeNow = DateTime.Now.ToString("HH:mm:ss");
                    // A time still ahead today gets CanSend true and a time already passed gets
                    // false: loaded at 10:00:00, a 12:00:00 entry can send and an 08:00:00 entry
                    // cannot. Both branches clear IsSend and lastSendTime.
                    if (DateTime.Compare(Convert.ToDateTime(timeNow), Convert.ToDateTime(speakTimeNow)) > 0)
                    {
                        contentElement.CanSend = true;
                        contentElement.IsSend = false;
                        contentElement.lastSendTime = 0;
                    }
                    else
                    {
                        contentElement.CanSend = false;
                        contentElement.IsSend = false;
                        contentElement.lastSendTime = 0;
                    }
                }
                catch (Exception)
                {
                    // A time that fails to parse ends the loop, so contents after it keep the
                    // flags they were loaded with.
                    break;
                }
            }
        }

        /// <summary>
        /// 成功创建发送内容文件[新用户，没有创建文件]
        /// </summary>
        /// <returns>
        /// true成功[调用此方法后需要在调用找发送内容文件路径方法]，false失败
        /// </returns>
        private bool SuccessCreateContentFile()
        {
            // Contents counterpart of SuccessCreateRecordFile; it has no try/catch, so exceptions
            // here reach InitSpeak's handler.
            if (_settings == null)
            {
                return false;
            }
            // Only runs when no contents path was saved; true means the caller must read the path
            // again.
            if (string.IsNullOrEmpty(_contentPath))
            {
                string jsonFileName = string.Format(Encrypt.TEXT("speakcontent_{0}.json"), AppBLL.GetGuidPrefix());
                // The contents file is created in the same application-data folder as the record
                // file, after DeleteFileByName is called with the contents prefix.
                string appPath = Path.Combine(DirectoryBLL.ApplicationDataDirectory, Encrypt.TEXT("Calabash"), Encrypt.TEXT("DanmuPro"));

                //清空错误文件
                FileIO.DeleteFileByName(appPath, Encrypt.TEXT("speakcontent"));


                DirectoryBLL.CreateFolder(appPath);

                _contentPath = Path.Combine(appPath, Encrypt.TEXT(jsonFileName));
                FileIO.CreateFile(_contentPath);

                if (_settings != null)
                {
                    _settings.SaveSpeakContentPath(_contentPath);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// 读文件发送内容列表
        /// </summary>
        /// <returns>
        /// 发送内容列表
        /// </returns>
        private ContentElementList ReadContent()
        {
            // An empty path yields null, which InitContent answers by creating an empty list.
            if (string.IsNullOrEmpty(_contentPath))
            {
                return null;
            }

            return CalabashTools.SerializeJson<ContentElementList>.Instance(FileIO.ReadFromFile(_contentPath));
        }

        /// <summary>
        /// 根据ID查找指定记录,刷新发送状态
        /// </summary>
        /// <param name="requestId">请求ID</param>
        /// <param name="result">弹幕发送结果</param>
        private void RefreshSpeakStatus(string requestId, string result)
        {
            // Ignores calls with no history, an empty id or an empty result.
            if (_recordList == null || _recordList.RecordElements == null || (_recordList.RecordElements.Count == 0) || string.IsNullOrEmpty(requestId) || string.IsNullOrEmpty(result))
            {
                return;
            }

            // A linear scan that stops at the first record whose Guid matches the request id.
            for (int i = 0; i < _recordList.RecordElements.Count; i++)
            {
                if (_recordList.RecordElements[i].Guid.Equals(requestId))//找打对应ID的记录
                {
                    lock (_recordList.RecordElements)
                    {
                        // The status is changed in memory only; RefreshRecord or another
                        // WriteRecordJsonToFile call stores it.
                        _recordList.RecordElements[i].SpeakRecordStatus = result;
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// 内容按钮事件
        /// </summary>
        /// <param name="speakContentElementViewModel">发送内容ViewModel</param>
        /// <param name="contentStackPanel">发送内容列表</param>
        private void ContentButtonChanged(SpeakContentElementViewModel speakContentElementViewModel, StackPanel contentStackPanel)
        {
            // Attaches the three click handlers for a row; called once per row from InitContentUI.
            ContentEditorButtonChanged(speakContentElementViewModel);
            ContentCancelButtonChanged(speakContentElementViewModel, contentStackPanel);
            ContentUseButtonChanged(speakContentElementViewModel);
        }

        /// <summary>
        /// 编辑按钮事件
        /// </summary>
        /// <param name="speakContentElementViewModel">发送内容ViewModel</param>
        private void ContentEditorButtonChanged(SpeakContentElementViewModel speakContentElementViewModel)
        {
            // These checks run when the handler is attached, not when it is clicked: if
            // InitContentUI runs before InitSpeak has loaded the list and path, this row's edit
            // button never gets a handler.
            if (speakContentElementViewModel == null || _contentList == null || _contentList.ContentElements == null || string.IsNullOrEmpty(_contentPath) || _dialogSupport == null)
            {
                return;
            }
            //编辑按钮--点击没有保存过的内容编辑按钮
            speakContentElementViewModel.EditorButton.Click += (o, e) =>
            {

                // The button's own label is the row's mode: the edit label starts editing, and any
                // other label confirms the edit.
                if (speakContentElementViewModel.EditorButton.Content.Equals(Encrypt.TEXT("编辑"))) //编辑
                {
                    //分类型编辑
                    if (speakContentElementViewModel.speakType.Equals(Convert.ToString(SpeakType.time)))
                    {
                        // Only the time type is recognised by name; every other type is edited as
                        // a hotkey.
                        ContentTimeEditorDetail(speakContentElementViewModel);
                    }
                    else
                    {
                        ContentHotkeyEditorDetail(speakContentElementViewModel);
                    }

                    //编辑通用细节
                    ContentEditorDetail(speakContentElementViewModel);
                    //隐藏内容列表页相关控件
                    ChangePageControlsStyle(false);
                }
                else//确认
                {
                    // The confirm path repeats the add-form checks against the row's edited
                    // values.
                    string speakContentText = speakContentElementViewModel.SpeakContentTextBox.Text.Trim();
                    if (string.IsNullOrEmpty(speakContentText))
                    {
                        _dialogSupport.SpeakEmptyWarning();
                        return;
                    }

                    // The duplicate check is skipped when the text is unchanged, since it would
                    // match its own stored element.
                    if (!speakContentText.Equals(speakContentElementViewModel.contentElement.SpeakContent))
                    {
                        if (IsSpeakRepeat(speakContentText))
                        {
                            _dialogSupport.SpeakRepeatWarning();
                            return;
                        }
                    }

                    if (speakContentElementViewModel.speakType.Equals(Convert.ToString(SpeakType.time)))
                    {
                        if (string.IsNullOrEmpty(speakContentElementViewModel.SpeakTimeTextBox.Text))
                        {
                            _dialogSupport.SpeakTimeEmptyWarning();
                            return;
                        }
                        if (string.IsNullOrEmpty(speakContentElementViewModel.SpeakSecondTextBox.Text))
                        {
                            _dialogSupport.SpeakSecondEmptyWarning();
                            return;
                        }
                        // Same minimum of 20 as when adding.
                        if (Convert.ToInt32(speakContentElementViewModel.SpeakSecondTextBox.Text) < 20)
                        {
                            _dialogSupport.SpeakSecondNoSatisfyWarning();
                            return;
                        }
                        // The validated values are copied into the stored element here.
                        ContentTimeEnsureDetail(speakContentElementViewModel);
                    }
                    else
                    {
                        string speakKeyboard = speakContentElementViewModel.SpeakKeyboardTextBox.Text.Trim();
                        if (string.IsNullOrEmpty(speakKeyboard) || speakKeyboard.Equals(Encrypt.TEXT("空")))
                        {
                            _dialogSupport.HotkeyEmptyWarning();
                            return;
                        }

                        // An unchanged hotkey skips both the in-use check and registration, since
                        // the existing combination would match itself.
                        if (!speakKeyboard.Equals(speakContentElementViewModel.contentElement.SpeakKeyboard))
                        {
                            //遍历热键是否有相同的
                            if (DanmuPro.BLL.HotKeyBLL.IsHotKeyExsit(speakKeyboard))
                            {
                                _dialogSupport.HotkeyRepeatWarning();
                                return;
                            }

                            // The element's KeyList is rebuilt from the box, and the new
                            // combination is added to _keyList.
                            ContentRegisterHotKey(speakContentElementViewModel.SpeakKeyboardTextBox, speakContentElementViewModel.contentElement);
                        }

                        ContentHotkeyEnsureDetail(speakContentElementViewModel);
                    }

                    // The row leaves edit mode only after the file is written.
                    if (!WriteContentJsonToFile())
                    {
                        return;
                    }

                    ContentEnsureDetail(speakContentElementViewModel);
                    //显式内容列表页相关控件
                    ChangePageControlsStyle(true);
                }
            };
        }

        /// <summary>
        /// 取消按钮事件
        /// </summary>
        /// <param name="speakContentElementViewModel">发送内容ViewModel</param>
        /// <param name="contentStackPanel">发送内容列表</param>
        private void ContentCancelButtonChanged(SpeakContentElementViewModel speakContentElementViewModel, StackPanel contentStackPanel)
        {
            // As with the edit button, the handler is attached only if the list exists when
            // InitContentUI runs.
            if (_contentList == null || _contentList.ContentElements == null || speakContentElementViewModel == null || contentStackPanel == null)
            {
                return;
            }
            //取消按钮--点击没有保存过的内容取消按钮
            speakContentElementViewModel.CancelButton.Click += (o, e) =>
            {
                // The label decides the action: the cancel label discards the edit, and any other
                // label deletes the item.
                if (speakContentElementViewModel.CancelButton.Content.Equals(Encrypt.TEXT("取消")))//取消编辑删除
                {
                    ContentCancelDetail(speakContentElementViewModel);
                    //显式内容列表页相关控件
                    ChangePageControlsStyle(true);
                }
                else//删除记录
                {
                    // Deletion happens only inside the confirmation callback.
                    BLL.DialogBLL.Question("确定删除吗？", "删除", "确定", "取消", (dr) =>
                    {
                        if (Calabash.Dialog.DialogResult.Yes == dr)
                        {
                            ContentDeleteDetail(speakContentElementViewModel, contentStackPanel);
                        }
                    });
                }
            };
        }

        /// <summary>
        /// 停用/启用按钮事件
        /// </summary>
        /// <param name="speakContentElementViewModel">发送内容ViewModel</param>
        private void ContentUseButtonChanged(SpeakContentElementViewModel speakContentElementViewModel)
        {
            // The handler is attached only if the list exists at wiring time.
            if (_contentList == null || _contentList.ContentElements == null || speakContentElementViewModel == null)
            {
                return;
            }

            // Toggles SpeakStatus after confirmation; a disabled element is skipped by
            // SendKeyboardSpeak.
            speakContentElementViewModel.UseButton.Click += (o, e) =>
            {
                // The button label shows the current state: the disable label means the item is
                // enabled.
                if (speakContentElementViewModel.UseButton.Content.Equals(Encrypt.TEXT("停用")))
                {
                    //停用
                    BLL.DialogBLL.Question("确定停用吗？", "是否启用", "确定", "取消", (dr) =>
                    {
                        if (Calabash.Dialog.DialogResult.Yes == dr)
                        {
                            speakContentElementViewModel.contentElement.SpeakStatus = false;
                            speakContentElementViewModel.UseButton.Content = "启用";
                        }
                    });
                }
                else
                {
                    //启用
                    BLL.DialogBLL.Question("确定启用吗？", "是否启用", "确定", "取消", (dr) =>
                    {
                        if (Calabash.Dialog.DialogResult.Yes == dr)
                        {
                            speakContentElementViewModel.contentElement.SpeakStatus = true;
                            speakContentElementViewModel.UseButton.Content = "停用";
                            // When an item that has already sent is enabled again, lastSendTime is
                            // stamped with the current second.
                            if (speakContentElementViewModel.contentElement.IsSend)
                            {
                                speakContentElementViewModel.contentElement.lastSendTime = DateTimeBLL.CurrentSecondStamp();
                            }
                        }
                    });
                }

                // This write is called after Question returns, not inside the Yes callback.
                WriteContentJsonToFile();
            };
        }

        /// <summary>
        /// 内容【时间】编辑细节
        /// </summary>
        /// <param name="speakContentElementViewModel">发送内容ViewModel</param>
        private void ContentTimeEditorDetail(SpeakContentElementViewModel speakContentElementViewModel)
        {
            // Unlocks the text, interval and time boxes and hides the controls a time entry
            // doesn't use.
            if (speakContentElementViewModel == null)
            {
                return;
            }

            //修改发送时间控件样式
            ChangeTextBoxStyleToEditor(speakContentElementViewModel.SpeakContentTextBox);
            // Every box in edit style is writable, with a one-pixel border and a white background.
            ChangeTextBoxStyleToEditor(speakContentElementViewModel.SpeakSecondTextBox);
            ChangeTextBoxStyleToEditor(speakContentElementViewModel.SpeakTimeTextBox);

            //隐藏热键控件
            speakContentElementViewModel.SpeakKeyboardTextBox.Visibility = Visibility.Collapsed;

            //隐藏启用/停用按钮
            speakContentElementViewModel.UseButton.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// 内容【热键】编辑细节
        /// </summary>
        /// <param name="speakContentElementViewModel">发送内容ViewModel</param>
        private void ContentHotkeyEditorDetail(SpeakContentElementViewModel speakContentElementViewModel)
        {
            // Unlocks the text and hotkey boxes and hides the time-related controls.
            ChangeTextBoxStyleToEditor(speakContentElementViewModel.SpeakContentTextBox);
            ChangeTextBoxStyleToEditor(speakContentElementViewModel.SpeakKeyboardTextBox);

            //隐藏定时器控件
            speakContentElementViewModel.SpeakSecondTextBox.Visibility = Visibility.Collapsed;
            // The time, interval and their labels are hidden so only the hotkey fields show.
            speakContentElementViewModel.SpeakTimeTextBox.Visibility = Visibility.Collapsed;
            speakContentElementViewModel.CdTextBlock.Visibility = Visibility.Collapsed;
            speakContentElementViewModel.SecondTextBlock.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// 内容编辑细节
        /// </summary>
        /// <param name="speakContentElementViewModel">发送内容ViewModel</param>
        private void ContentEditorDetail(SpeakContentElementViewModel speakContentElementViewModel)
        {
            //显式编辑的背景色
            speakContentElementViewModel.Background = new System.Windows.Media.SolidColorBrush(ColorUtils.Convert("#FFDDEFFF"));

            //显式确认/取消按钮
            speakContentElementViewModel.EditorButton.Content = Encrypt.TEXT("确定");
            // These labels are the mode state read by the edit and cancel handlers; setting
            // isEditor below also blocks AddTime and AddKeyBoard.
            speakContentElementViewModel.CancelButton.Content = Encrypt.TEXT("取消");

            //隐藏启用/停用按钮
            speakContentElementViewModel.UseButton.Visibility = Visibility.Collapsed;

            //进入编辑模式
            speakContentElementViewModel.isEditor = true;
        }

        /// <summary>
        /// 内容【时间】编辑细节--确认
        /// </summary>
        /// <param name="speakContentElementViewModel">发送内容ViewModel</param>
        private void ContentTimeEnsureDetail(SpeakContentElementViewModel speakContentElementViewModel)
        {
            //修改发送内容及发送时间控件样式
            ChangeTextBoxStyleToEnsure(speakContentElementViewModel.SpeakContentTextBox);
            // Puts the boxes back in read-only style before copying their values.
            ChangeTextBoxStyleToEnsure(speakContentElementViewModel.SpeakSecondTextBox);
            ChangeTextBoxStyleToEnsure(speakContentElementViewModel.SpeakTimeTextBox);

            //更新ContentElement
            speakContentElementViewModel.contentElement.SpeakContent = speakContentElementViewModel.SpeakContentTextBox.Text.Trim();
            // The interval was already checked by the caller's Convert.ToInt32 test.
            speakContentElementViewModel.contentElement.SpeakSecond = int.Parse(speakContentElementViewModel.SpeakSecondTextBox.Text.Trim());
            speakContentElementViewModel.contentElement.SpeakTime = speakContentElementViewModel.SpeakTimeTextBox.Text.Trim();

            // When an already-sent item is edited, lastSendTime is stamped with the current
            // second.
            if (speakContentElementViewModel.contentElement.IsSend)
            {
                speakContentElementViewModel.contentElement.lastSendTime = DateTimeBLL.CurrentSecondStamp();
            }

            // The tooltip shows the full new text.
            speakContentElementViewModel.SpeakContentTextBox.ToolTip = speakContentElementViewModel.SpeakContentTextBox.Text.Trim();

            //隐藏键盘控件
            speakContentElementViewModel.SpeakKeyboardTextBox.Visibility = Visibility.Collapsed;

            //隐藏启用/停用按钮
            speakContentElementViewModel.UseButton.Visibility = Visibility.Collapsed;
            // Unlike the add path, this compares the parsed value with DateTime.Now directly. It
            // only ever sets CanSend to true and never clears it.
            if (DateTime.Compare(Convert.ToDateTime(speakContentElementViewModel.contentElement.SpeakTime), DateTime.Now) > 0)
            {
                speakContentElementViewModel.contentElement.CanSend = true;
            }
        }

        /// <summary>
        /// 内容【热键】编辑细节--确认
        /// </summary>
        /// <param name="speakContentElementViewModel">发送内容ViewModel</param>
        private void ContentHotkeyEnsureDetail(SpeakContentElementViewModel speakContentElementViewModel)
        {
            //修改发送内容及热键控件样式
            ChangeTextBoxStyleToEnsure(speakContentElementViewModel.SpeakContentTextBox);
            // Locks the hotkey box again; the new key list was already registered by the caller.
            ChangeTextBoxStyleToEnsure(speakContentElementViewModel.SpeakKeyboardTextBox);
            speakContentElementViewModel.SpeakContentTextBox.Focus();
            //更新ContentElement
            speakContentElementViewModel.contentElement.SpeakContent = speakContentElementViewModel.SpeakContentTextBox.Text.Trim();
            // The display text of the hotkey is stored; the key codes were copied into KeyList
            // when it was registered.
            speakContentElementViewModel.contentElement.SpeakKeyboard = speakContentElementViewModel.SpeakKeyboardTextBox.Text.Trim();

            speakContentElementViewModel.SpeakContentTextBox.ToolTip = speakContentElementViewModel.SpeakContentTextBox.Text.Trim();

            //重新隐藏发送时间控件
            speakContentElementViewModel.SpeakSecondTextBox.Visibility = Visibility.Collapsed;
            speakContentElementViewModel.SpeakTimeTextBox.Visibility = Visibility.Collapsed;
            speakContentElementViewModel.CdTextBlock.Visibility = Visibility.Collapsed;
            speakContentElementViewModel.SecondTextBlock.Visibility = Visibility.Collapsed;

        }

        /// <summary>
        /// 内容编辑细节--确认
        /// </summary>
        /// <param name="speakContentElementViewModel">发送内容ViewModel</param>
        private void ContentEnsureDetail(SpeakContentElementViewModel speakContentElementViewModel)
        {
            //重新设置背景色
            speakContentElementViewModel.Background = System.Windows.Media.Brushes.Transparent;

            //重新显式确认/取消按钮
            speakContentElementViewModel.EditorButton.Content = Encrypt.TEXT("编辑");
            // Restores the labels so the next edit-button click starts editing and the next
            // cancel-button click deletes.
            speakContentElementViewModel.CancelButton.Content = Encrypt.TEXT("删除");

            //重新显式启用/停用按钮
            speakContentElementViewModel.UseButton.Visibility = Visibility.Visible;

            // Clearing isEditor lets the add forms open again.
            speakContentElementViewModel.isEditor = false;
        }

        /// <summary>
        /// 取消编辑细节
        /// </summary>
        /// <param name="speakContentElementViewModel">发送内容ViewModel</param>
        private void ContentCancelDetail(SpeakContentElementViewModel speakContentElementViewModel)
        {
            // All four boxes are locked, whatever the row's type.
            speakContentElementViewModel.SpeakContentTextBox.Focus();
            ChangeTextBoxStyleToEnsure(speakContentElementViewModel.SpeakContentTextBox);
            ChangeTextBoxStyleToEnsure(speakContentElementViewModel.SpeakKeyboardTextBox);
            ChangeTextBoxStyleToEnsure(speakContentElementViewModel.SpeakSecondTextBox);
            ChangeTextBoxStyleToEnsure(speakContentElementViewModel.SpeakTimeTextBox);

            //还原确认/取消按钮
            speakContentElementViewModel.CancelButton.Content = Encrypt.TEXT("删除");
            // The labels go back to their normal state, so the handlers return to edit and delete
            // behaviour.
            speakContentElementViewModel.EditorButton.Content = Encrypt.TEXT("编辑");

            //显式启用/停用按钮
            speakContentElementViewModel.UseButton.Visibility = Visibility.Visible;

            //重置背景色
            speakContentElementViewModel.Background = System.Windows.Media.Brushes.Transparent;

            //重置历史数据
            speakContentElementViewModel.RefreshModel(speakContentElementViewModel.contentElement);

            // RefreshModel above reloads the stored element, discarding whatever was typed during
            // the edit.
            speakContentElementViewModel.isEditor = false;
        }

        /// <summary>
        /// 删除细节
        /// </summary>
        /// <param name="speakContentElementViewModel">发送内容ViewModel</param>
        /// <param name="contentStackPanel">发送内容列表</param>
        private void ContentDeleteDetail(SpeakContentElementViewModel speakContentElementViewModel, StackPanel contentStackPanel)
        {
            // Deletes one content, unregisters its hotkey if it had one, and re-binds the page.
            if (_contentList == null || _contentList.ContentElements == null || speakContentElementViewModel == null)
            {
                return;
            }

            // Removed by reference, so this is the exact element the row shows.
            _contentList.ContentElements.Remove(speakContentElementViewModel.contentElement);

            //删除热键
            if(_keyList != null)
            {
                // When KeyListRemove reports that the combination was removed, the remaining list
                // is registered again.
                if (DanmuPro.BLL.HotKeyBLL.KeyListRemove(_keyList, speakContentElementViewModel.contentElement.KeyList.ToArray()))
                {
                    if (registerHotkeyHandler != null)
                    {
                        registerHotkeyHandler.Invoke(_keyList);
                    }
                }
            }

            // The page is re-bound only after the file is written.
            if (!WriteContentJsonToFile())
            {
                return;
            }

            //刷新UI
            RefreshContent(contentStackPanel);
        }

        /// <summary>
        /// 修改TextBox样式【确认】
        /// </summary>
        /// <param name="textBox">要修改样式的文本</param>
        private void ChangeTextBoxStyleToEnsure(TextBox textBox)
        {
            // Read-only with no border and a clear background, so the box looks like plain text.
            textBox.IsReadOnly = true;
            textBox.BorderThickness = new Thickness(0);
            textBox.Background = System.Windows.Media.Brushes.Transparent;
        }

        /// <summary>
        /// 修改TextBox样式【编辑】
        /// </summary>
        /// <param name="textBox">要修改样式的文本</param>
        private void ChangeTextBoxStyleToEditor(TextBox textBox)
        {
            // Writable with a one-pixel border and a white background.
            textBox.IsReadOnly = false;
            textBox.BorderThickness = new Thickness(1);
            textBox.Background = System.Windows.Media.Brushes.White;
        }

        /// <summary>
        /// 修改DateTimeTextBox样式【确认】
        /// </summary>
        /// <param name="textBox">要修改样式的文本</param>
        private void ChangeTextBoxStyleToEnsure(DateTimeTextBox textBox)
        {
            // Same style as the TextBox version, applied to a DateTimeTextBox.
            textBox.IsReadOnly = true;
            textBox.BorderThickness = new Thickness(0);
            textBox.Background = System.Windows.Media.Brushes.Transparent;
        }

        /// <summary>
        /// 修改DateTimeTextBox样式【编辑】
        /// </summary>
        /// <param name="textBox">要修改样式的文本</param>
        private void ChangeTextBoxStyleToEditor(DateTimeTextBox textBox)
        {
            // The DateTimeTextBox version also sets a grey border brush.
            textBox.IsReadOnly = false;
            textBox.BorderThickness = new Thickness(1);
            textBox.BorderBrush = new SolidColorBrush(ColorUtils.Convert("#FFC6C9CA"));
            textBox.Background = System.Windows.Media.Brushes.White;
        }

        /// <summary>
        /// 修改添加内容列表页相关控件样式
        /// </summary>
        /// <param name="isEnable">
        /// true可用的
        /// </param>
        private void ChangePageControlsStyle(bool isEnable)
        {
            //更改FirstPageButton可用性
            if (changeContentFirstPageStyleHandler != null)
            {
                // All six pager controls get the same flag, so paging is either all on or all off.
                changeContentFirstPageStyleHandler.Invoke(isEnable);
            }
            //更改PreviousPageButton可用性
            if (changeContentPreviousPageStyleHandler != null)
            {
                changeContentPreviousPageStyleHandler.Invoke(isEnable);
            }
            //更改NextPageButton可用性
            if (changeContentNextPageStyleHandler != null)
            {
                changeContentNextPageStyleHandler.Invoke(isEnable);
            }
            //更改LastPageButton可用性
            if (changeContentLastPageStyleHandler != null)
            {
                changeContentLastPageStyleHandler.Invoke(isEnable);
            }
            //更改JumpPageTextBox可用性
            if (changeContentJumpTextStyleHandler != null)
            {
                changeContentJumpTextStyleHandler.Invoke(isEnable);
            }
            //更改JumpPageButton可用性
            if (changeContentJumpPageStyleHandler != null)
            {
                changeContentJumpPageStyleHandler.Invoke(isEnable);
            }
        }

        /// <summary>
        /// 判断弹幕发送内容是否与以前重复
        /// </summary>
        /// <param name="contentText">发送内容</param>
        /// <returns>
        /// true重复
        /// </returns>
        private bool IsSpeakRepeat(string contentText)
        {
            if (_contentList == null || _contentList.ContentElements == null)
            {
                return false;
            }

            // An exact, case-sensitive match against every stored content of either type; callers
            // pass trimmed text, and stored text is trimmed when saved.
            for (int i = 0; i < _contentList.ContentElements.Count; i++)
            {
                if (_contentList.ContentElements[i].SpeakContent.Equals(contentText))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 写内容文件
        /// </summary>
        /// <returns>
        /// true写文件成功
        /// </returns>
        private bool WriteContentJsonToFile()
        {
            // Returns false when the list or path is missing.
            if (_contentList == null || _contentList.ContentElements == null || string.IsNullOrEmpty(_contentPath))
            {
                return false;
            }

            //写入文件
            try
            {
                // The whole list is written each time; unlike the record writer, an empty
                // serialization result is written as is.
                string json = CalabashTools.SerializeJson<ContentElementList>.ConvertJson(_contentList);
                FileIO.Write2File(_contentPath, json);
                return true;
            }
            catch (Exception ex)
            {
                // Failures are logged and reported as false, and callers skip their UI refresh.
                Logger.Instance().LogSpeakInfo(string.Format("WriteContentJsonToFile发生错误：{0} {1}", ex, MethodBase.GetCurrentMethod().Name), "WriteContentJsonToFile", MethodBase.GetCurrentMethod().Name);
                return false;
            }
        }

        /// <summary>
        /// 内容热键事件
        /// </summary>
        /// <param name="hotkeyTextBox"></param>
        /// <param name="contentElement"></param>
        private void ContentRegisterHotKey(HotkeyTextBox hotkeyTextBox, ContentElement contentElement)
        {
            // Copies the box's current keys into the element and registers them.
            if (hotkeyTextBox == null || contentElement == null)
            {
                return;
            }

            //构造热键数据
            List<int> keys = new List<int>();
            // The element's KeyList is replaced with the values of lastKeyDict, in its enumeration
            // order.
            contentElement.KeyList.Clear();
            foreach (KeyValuePair<string, int> kvp in hotkeyTextBox.lastKeyDict)
            {
                keys.Add(kvp.Value);
                contentElement.KeyList.Add(kvp.Value);
            }
            int[] keyCodeAarry = keys.ToArray();

            // Without a key list the element keeps its new keys, but nothing is registered.
            if (_keyList == null)
            {
                return;
            }

            // The combination is appended, and the whole list is passed to the registration
            // handler each time.
            _keyList.Add(keyCodeAarry);
            //注册热键
            if (registerHotkeyHandler != null)
            {
                registerHotkeyHandler.Invoke(_keyList);
            }

        }

        /// <summary>
        /// 判断发送内容控件是否可以翻页
        /// </summary>
        /// <param name="stackPanel">发送内容列表</param>
        /// <param name="currentPageTextBlock">当前页</param>
        /// <param name="jumpPageTextBox">跳转页文本</param>
        /// <returns>
        /// true可以
        /// </returns>
        private bool CanContentPageTurning(StackPanel stackPanel, TextBlock currentPageTextBlock, IntTextBox jumpPageTextBox)
        {
            // Returns true only when the pager helper, the contents list and all three controls
            // exist.
            if (_pageSupport == null || _contentList == null || _contentList.ContentElements == null || stackPanel == null || currentPageTextBlock == null || jumpPageTextBox == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 刷新内容列表页相关控件
        /// </summary>
        private void RefreshContentUserControls()
        {
            // Runs after a confirmed add: it closes both forms and turns paging back on.
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
            {
                //显式定时弹幕按钮
                if (changeAddTimeButtonStyleHandler != null)
                {
                    changeAddTimeButtonStyleHandler.Invoke(true);
                }
                //隐藏Border
                if (refreshTimeBorderVisibilityHandler != null)
                {
                    refreshTimeBorderVisibilityHandler.Invoke(false);
                }
                if (refreshKeyboardBorderHandler != null)
                {
                    refreshKeyboardBorderHandler.Invoke(false);
                }

                if (refreshContentTotalPageHandler != null)
                {
                    // Reports the raw rounded-up count. This runs only after an item was added, so
                    // the count is at least 1.
                    refreshContentTotalPageHandler.Invoke((int)Math.Ceiling((float)_contentList.ContentElements.Count / (float)10));
                }

                //显式内容列表页相关控件
                ChangePageControlsStyle(true);
            }));

        }

        /// <summary>
        /// 刷新发送内容列表
        /// </summary>
        /// <param name="contentStackPanel">发送内容列表</param>
        /// <param name="contentElement">发送内容元素</param>
        /// <param name="currentPage">当前页</param>
        /// <param name="totalPage">总页数</param>
        private void RefreshContentElementViewModel(StackPanel contentStackPanel, ContentElement contentElement, int currentPage, double totalPage)
        {
            // Shows a newly added element in the current page's first free row, if that page has
            // one.
            if (contentStackPanel == null || contentElement == null)
            {
                return;
            }

            // On a page before the last, rows are forced visible, so no collapsed row remains and
            // the new item appears only on a later page. For example, adding the 11th item while
            // on page 1 of 2 leaves it on page 2. On the last page, with 4 items after the add,
            // the fourth row is the first collapsed one and takes the item.
            for (int i = 2; i < contentStackPanel.Children.Count; i++)
            {
                SpeakContentElementViewModel viewModel = contentStackPanel.Children[i] as SpeakContentElementViewModel;
                if (currentPage < totalPage)
                {
                    viewModel.Visibility = Visibility.Visible;
                }
                if (viewModel.Visibility == Visibility.Collapsed)
                {
                    // The new item is last in the list, so its position equals the count.
                    viewModel.SpeakOrderNumTextBox.Text = _contentList.ContentElements.Count.ToString();
                    viewModel.RefreshModel(contentElement);
                    viewModel.Visibility = Visibility.Visible;
                    // Only one row is filled.
                    break;
                }
            }
        }

        #endregion

    }
}
