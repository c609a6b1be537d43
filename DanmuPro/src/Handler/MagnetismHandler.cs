/*
 * Makes child windows snap to the edges of a main window and then travel with it. AddChild records
 * a child and listens to its moves. When a child moves, its edges are compared with the opposite
 * main-window edges, within a margin of step. If an edge is near and the two windows overlap along
 * that edge, the child is marked Adsorbent, remembers the side and is placed flush; otherwise it
 * is marked Separated. When the main window moves, the offset from the last stored position is
 * added to every adsorbent child.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace DanmuPro.Handler
{
    public class MagnetismHandler
    {
        #region Private Variable

        private Window mainWindow;  //主窗口

        private List<ChildWindowInfo> childs = new List<ChildWindowInfo>(); //子窗口

        /// <summary>
        /// These hold the main window position seen at the last LocationChanged. They are seeded in
        /// the constructor so that the first move produces the right offset.
        /// </summary>
        private double lastLeft = 0;
        private double lastTop = 0;

        //吸附范围
        private double step = 20;

        #endregion

        #region Property

        public Window MainWindow
        {
            get
            {
                return mainWindow;
            }
        }

       

        #endregion

        #region Constructor

        public MagnetismHandler(Window window)
        {
            this.mainWindow = window;

            lastLeft = mainWindow.Left;
            lastTop = mainWindow.Top;

            mainWindow.LocationChanged += MainWindow_LocationChanged;
            mainWindow.SizeChanged += MainWindow_SizeChanged;
        }

     

        #endregion

        #region Private Event

        private void MainWindow_LocationChanged(object sender, EventArgs e)
        {
            var locationX = (sender as Window).Left;
            var locationY = (sender as Window).Top;

            // For example, if the main window moves from Left 100 to Left 130, offsetX is 30, and
            // each snapped child moves 30 units right, keeping its place beside the main window.
            double offsetX = locationX - lastLeft;
            double offsetY = locationY - lastTop;


            foreach (var child in childs)
            {
                if(child.State == MagneticState.Adsorbent && child.Child != null)
                {
                    child.Child.Left += offsetX;
                    child.Child.Top += offsetY;

                    // Any child that is not a DanmuListWindow is cast to TycoonDanmuWindow, so
                    // only these two window types are handled here.
                    if(child.Child is DanmuListWindow)
                    {
                        (child.Child as DanmuListWindow).OnDragWindow();
                    }
                    else
                    {
                        (child.Child as TycoonDanmuWindow).OnDragWindow();
                    }
                }
            }
            // The new position becomes the base for the next move's offset.
            lastLeft = locationX;
            lastTop = locationY;
        }

        private void MainWindow_SizeChanged(object sender, SizeChangedEventArgs e)
        {
        }

        #endregion


        #region pulbic Function

        public void AddChild(Window childWindow)
        {
            // Adding the same window a second time does nothing, so its move handler is never
            // subscribed twice.
            foreach (var child in childs)
            {
                if (child.Child == childWindow)
                {
                    return;
                }
            }
            var info = new ChildWindowInfo();
            info.Child = childWindow;
            childWindow.LocationChanged += ChildWindow_LocationChanged;
            childWindow.SizeChanged += ChildWindow_SizeChanged;
            childs.Add(info);
        }

        #endregion

        #region private Event

        private void ChildWindow_LocationChanged(object sender, EventArgs e)
        {
            var childWindow = GetWindowInfo(sender as Window);
            if (childWindow == null)
            {
                return;
            }

            var left = childWindow.Child.Left;
            var right = left + childWindow.Child.Width;
            var top = childWindow.Child.Top;
            var bottom = top + childWindow.Child.Height;

            var mainLeft = mainWindow.Left;
            var mainRight = mainLeft + mainWindow.Width;
            var mainTop = mainWindow.Top;
            var mainBottom = mainTop + mainWindow.Height;

            // Edges are tried in order: left, right, top, bottom. The first near edge decides, and
            // if the windows do not overlap along that edge, the child separates without the other
            // edges being tried. For example, with the main window at Left 500, Top 100 and Height
            // 400, a child at Left 300 with Width 190 and Height 200 has its right edge at 490,
            // which is inside 480 to 520. With Top 150 it lies within -100 to 500, so it snaps to
            // Left 310.
            if (mainLeft - step < right && right < mainLeft + step)
            {
                // This is true when the child's vertical span touches the main window's span: top
                // is at least mainTop minus the child height (the child's bottom is at or below
                // mainTop), and top is at most mainBottom.
                if (mainTop - childWindow.Child.Height <= top
                    && top <= mainBottom)
                {
                    childWindow.Location = MagneticLocation.Left;
                    AdsorbChild(childWindow);
                    return;
                }
                SeparateChild(childWindow);
                return;
            }

            if (mainRight - step < left && left < mainRight + step)
            {
                if (mainTop - childWindow.Child.Height <= top
                    && top <= mainBottom)
                {
                    childWindow.Location = MagneticLocation.Right;
                    AdsorbChild(childWindow);
                    return;
                }
                SeparateChild(childWindow);
                return;
            }

            if (mainTop - step < bottom && bottom < mainTop + step)
            {
                if (mainLeft - childWindow.Child.Width <= left
                    && left <= mainRight)
                {
                    childWindow.Location = MagneticLocation.Top;
                    AdsorbChild(childWindow);
                    return;
                }
                SeparateChild(childWindow);
                return;
            }

            if (mainBottom - step < top && top < mainBottom + step)
            {
                if (mainLeft - childWindow.Child.Width <= left
                    && left <= mainRight)
                {
                    childWindow.Location = MagneticLocation.Bottom;
                    AdsorbChild(childWindow);
                    return;
                }
                SeparateChild(childWindow);
                return;
            }

            SeparateChild(childWindow);
        }

        private void ChildWindow_SizeChanged(object sender, SizeChangedEventArgs e)
        {
        }

        private void AdsorbChild(ChildWindowInfo info)
        {
           
            // The state is set before the null check, so the child counts as snapped even if no
            // window is attached to move.
            info.State = MagneticState.Adsorbent;

            //设置吸附在目标窗口
            if(info.Child == null)
            {
                return;
            }

            Point point = GetLocation(info);

            info.Child.Left = point.X;
            info.Child.Top = point.Y;
        }

        private void SeparateChild(ChildWindowInfo info)
        {

            info.State = MagneticState.Separated;
        }

        /// <summary>
        /// Only the coordinate across the chosen edge is changed; the child keeps its position
        /// along that edge. Any other Location value returns the child's current position
        /// unchanged.
        /// </summary>
        private Point GetLocation(ChildWindowInfo info)
        {
            Point point = new Point(info.Child.Left, info.Child.Top);

            var mainLeft = mainWindow.Left;
            var mainRight = mainLeft + mainWindow.Width;
            var mainTop = mainWindow.Top;
            var mainBottom = mainTop + mainWindow.Height;


            switch (info.Location)
            {
                case MagneticLocation.Left:
                    {
                        point = new Point((mainLeft - info.Child.Width ), info.Child.Top);
                        break;
                    }
                case MagneticLocation.Right:
                    {
                        point = new Point(mainRight , info.Child.Top);
                        break;
                    }
                case MagneticLocation.Top:
                    {
                        point = new Point(info.Child.Left, mainTop - info.Child.Height);
                        break;
                    }
                case MagneticLocation.Bottom:
                    {
                        point = new Point(info.Child.Left, mainBottom);
                        break;
                    }
            }

            return point;
        }

        /// <summary>
        /// Lookup is a linear search by reference through the registered children, and gives null
        /// for null or unknown windows.
        /// </summary>
        private ChildWindowInfo GetWindowInfo(Window window)
        {
            if(window == null)
            {
                return null;
            }
            foreach (var child in childs)
            {
                if (child.Child == window)
                {
                    return child;
                }
            }
            return null;
        }

      

        #endregion
    }

    /// <summary>
    /// One record per child registered through AddChild. It holds the window, the side it last
    /// snapped to and whether it is currently snapped or separated.
    /// </summary>
    public class ChildWindowInfo
    {
        public Window Child { get; set; }

        public MagneticLocation Location { get; set; }

        public MagneticState State { get; set; }

        /// <summary>
        /// 自定义设置的位置
        /// </summary>
        public bool CutstomSetLocation { get; set; }
    }
}
