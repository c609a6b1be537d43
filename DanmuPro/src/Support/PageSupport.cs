/*
 * Paging control for a WPF list shown 10 items per page. Each method reads the current page number
 * from a text block and computes a zero-based item offset of (page - 1) * 10. It then calls the
 * handler with the stack panel and that offset, and writes the new page into the current-page text
 * and the jump box. A lastPage of 0 means there are no pages, and every method returns at once in
 * that case.
 */
using System;
using System.Windows.Controls;
using DanmuPro.Controls.NumberTextBox;
using DanmuPro.OtherModule;

namespace DanmuPro.Support
{
    public class PageSupport : ISupport
    {
        /// <summary>
        /// Always loads offset 0 and resets both fields to 1, even when the list is already on page
        /// 1.
        /// </summary>
        internal void FirstPageChanged(StackPanel stackPanel, TextBlock currentPageTextBlock, IntTextBox jumpPageTextBox, int lastPage, PagingCellDetailHandler handler)
        {
            if (lastPage == 0)
            {
                return;
            }

            int currentPage = 0;
            Int32.TryParse(currentPageTextBlock.Text.Trim(), out currentPage);

            int parameter = 0;

            handler.Invoke(stackPanel, parameter);

            currentPageTextBlock.Text = "1";
            jumpPageTextBox.Text = "1";
        }
        /// <summary>
        /// Does nothing on page 1. Example: page 3 becomes page 2, and the handler gets offset (2 -
        /// 1) * 10 = 10.
        /// </summary>
        internal void PreviousPageChanged(StackPanel stackPanel, TextBlock currentPageTextBlock, IntTextBox jumpPageTextBox, int lastPage, PagingCellDetailHandler handler)
        {
            if (lastPage == 0)
            {
                return;
            }

            int currentPage = 1;
            Int32.TryParse(currentPageTextBlock.Text.Trim(), out currentPage);

            if (currentPage == 1)
            {
                return;
            }
            --currentPage;

            int parameter = (currentPage - 1) * 10;
            handler.Invoke(stackPanel, parameter);

            currentPageTextBlock.Text = currentPage.ToString();
            jumpPageTextBox.Text = currentPage.ToString();
        }
        /// <summary>
        /// Does nothing on the last page. Example: page 2 of 5 becomes page 3, with offset 20.
        /// </summary>
        internal void NextPageChanged(StackPanel stackPanel, TextBlock currentPageTextBlock, IntTextBox jumpPageTextBox, int lastPage, PagingCellDetailHandler handler)
        {
            if (lastPage == 0)
            {
                return;
            }

            int currentPage = 1;
            Int32.TryParse(currentPageTextBlock.Text.Trim(), out currentPage);

            if (currentPage == lastPage)
            {
                return;
            }
            ++currentPage;

            int parameter = (currentPage - 1) * 10;
            handler.Invoke(stackPanel, parameter);

            currentPageTextBlock.Text = currentPage.ToString();
            jumpPageTextBox.Text = currentPage.ToString();
        }
        /// <summary>
        /// Example: lastPage 4 loads offset (4 - 1) * 10 = 30.
        /// </summary>
        internal void LastPageChanged(StackPanel stackPanel, TextBlock currentPageTextBlock, IntTextBox jumpPageTextBox, int lastPage, PagingCellDetailHandler handler)
        {
            if (lastPage == 0)
            {
                return;
            }

            int currentPage = 0;
            Int32.TryParse(currentPageTextBlock.Text.Trim(), out currentPage);

            if (currentPage == lastPage)
            {
                return;
            }

            int parameter = (lastPage - 1) * 10;

            handler.Invoke(stackPanel, parameter);

            currentPageTextBlock.Text = lastPage.ToString();
            jumpPageTextBox.Text = lastPage.ToString();
        }
        /// <summary>
        /// Clamps the requested page to the range 1 through lastPage. Example: a request for 9 with
        /// lastPage 5 becomes page 5, with offset 40.
        /// </summary>
        internal void JumpPageChanged(StackPanel stackPanel, TextBlock currentPageTextBlock, IntTextBox jumpPageTextBox, int lastPage, PagingCellDetailHandler handler)
        {
            if (lastPage == 0)
            {
                return;
            }

            int jumpPage = jumpPageTextBox.Number;

            int currentPage = 0;
            Int32.TryParse(currentPageTextBlock.Text.Trim(), out currentPage);

            if (jumpPage == currentPage)
            {
                return;
            }

            if (jumpPage >= lastPage)
            {
                jumpPage = lastPage;
            }

            if (jumpPage <= 0)
            {
                jumpPage = 1;
            }

            // The jump box is rewritten with the clamped value so it matches the page that is
            // actually loaded.
            jumpPageTextBox.Text = jumpPage.ToString();

            int parameter = (jumpPage - 1) * 10;

            handler.Invoke(stackPanel, parameter);

            currentPageTextBlock.Text = jumpPage.ToString();

        }
    }
}
