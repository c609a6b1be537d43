/*
 * Drives a list shown 10 rows per page. Each handler reads the current page number from a
 * TextBlock and works out the target page. It then calls the supplied callback with the row offset
 * (page - 1) * 10 and writes the new page into both the TextBlock and the jump box. Every handler
 * does nothing when lastPage is 0. The previous, next, last and jump handlers also do nothing when
 * the target equals the current page.
 */
using DanmuPro.Controls.NumberTextBox;
using System;
using System.Windows.Controls;

namespace DanmuPro.BLL
{
    internal class PageBLL
    {
        internal static void FirstPageChanged(
            StackPanel stackPanel,
            TextBlock currentPageTextBlock,
            IntTextBox jumpPageTextBox,
            int lastPage,
            Action<StackPanel, int> initDetail
            )
        {
            // A lastPage of 0 means there is no data to page through.
            if (lastPage == 0)
            {
                return;
            }
            int current = 0;
            int.TryParse(currentPageTextBlock.Text.Trim(), out current);
            // The first page always starts at row 0, and it is reloaded even when page 1 is
            // already shown.
            int offset = 0;
            //更改捐赠排行详情
            initDetail(stackPanel, offset);
            //更改当前页码
            currentPageTextBlock.Text = "1";
            jumpPageTextBox.Text = "1";
        }

        internal static void PreviousPageChanged(
            StackPanel stackPanel,
            TextBlock currentPageTextBlock,
            IntTextBox jumpPageTextBox,
            int lastPage,
            Action<StackPanel, int> initPageDetail)
        {
            if (lastPage == 0)
            {
                return;
            }
            //当前页数
            int now = 1;
            int.TryParse(currentPageTextBlock.Text.Trim(), out now);
            // Already on page 1, so there is no earlier page to load.
            if (now == 1)
            {
                return;
            }
            now--;
            // Example: going from page 3, now becomes 2 and the offset is 10.
            int offset = (now - 1) * 10;
            //更改捐赠排行详情
            initPageDetail(stackPanel, offset);
            //更改当前页码
            currentPageTextBlock.Text = now.ToString();
            jumpPageTextBox.Text = now.ToString();
        }

        internal static void NextPageChanged(
            StackPanel stackPanel,
            TextBlock currentPageTextBlock,
            IntTextBox jumpPageTextBox,
            int lastPage,
            Action<StackPanel, int> initPageDetail)
        {
            if (lastPage == 0)
            {
                return;
            }
            //当前页数
            int now = 1;
            int.TryParse(currentPageTextBlock.Text.Trim(), out now);
            if (now == lastPage)
            {
                return;
            }
            now++;
            // Example: going from page 2, now becomes 3 and the offset is 20.
            int offset = (now - 1) * 10;
            //更改捐赠排行详情
            initPageDetail(stackPanel, offset);
            //更改当前页码
            currentPageTextBlock.Text = now.ToString();
            jumpPageTextBox.Text = now.ToString();
        }

        internal static void LastPageChanged(
            StackPanel stackPanel,
            TextBlock currentPageTextBlock,
            IntTextBox jumpPageTextBox,
            int lastPage,
            Action<StackPanel, int> initPageDetail)
        {
            if (lastPage == 0)
            {
                return;
            }
            //当前页数
            int now = 0;
            int.TryParse(currentPageTextBlock.Text.Trim(), out now);
            if (now == lastPage)
            {
                return;
            }
            // Example: with lastPage 5 the offset is 40, covering rows 40–49.
            var offest = (lastPage - 1) * 10;
            //更改捐赠排行详情
            initPageDetail(stackPanel, offest);
            //更改当前页码
            currentPageTextBlock.Text = lastPage.ToString();
            jumpPageTextBox.Text = lastPage.ToString();
        }

        internal static void JumpPageChanged(
            StackPanel stackPanel,
            TextBlock currentPageTextBlock,
            IntTextBox jumpPageTextBox,
            int lastPage,
            Action<StackPanel, int> initPageDetail)
        {
            if (lastPage == 0)
            {
                return;
            }
            var now = jumpPageTextBox.Number;
            int old = 0;
            int.TryParse(currentPageTextBlock.Text.Trim(), out old);
            // The equality check runs before clamping, so typing 9 on page 5 of 5 still reloads
            // page 5.
            if (now == old)
            {
                return;
            }
            // Clamps the requested page to 1..lastPage, e.g. 9 with lastPage 5 becomes 5 and 0
            // becomes 1.
            if (now >= lastPage)
            {
                now = lastPage;
            }
            if (now <= 0)
            {
                now = 1;
            }
            // Rewrites the box so it shows the clamped page rather than what was typed.
            jumpPageTextBox.Text = now.ToString();
            int offest = (now - 1) * 10;
            //更改捐赠排行详情
            initPageDetail(stackPanel, offest);
            //更改当前页码
            currentPageTextBlock.Text = now.ToString();
        }
    }
}
