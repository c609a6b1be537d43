/*
 * A WPF Image that plays a multi-frame System.Drawing bitmap. ImageAnimator advances the frames,
 * and each current frame is converted to a BitmapSource on the UI thread. On Loaded, when the
 * ProgressIndicator resource is present, the control sizes itself to that bitmap and shows it.
 * ResetSource and ResetImage load another bitmap and reset the frame data. StartAnimate and
 * StopAnimate attach OnFrameChanged to the bitmap held at that moment, or detach it.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using ImageAnimator = System.Drawing.ImageAnimator;

namespace DanmuPro.UserControls
{
    public class AnimatedGIFControl : System.Windows.Controls.Image
    {
        public delegate void FrameUpdatedEventHandler();

        /// <summary>
        /// Frees the GDI bitmap handle created by GetHbitmap, which the managed Bitmap does not
        /// release itself.
        /// </summary>
        [DllImport("gdi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern bool DeleteObject(IntPtr hObject);
        private bool mCanAnimate;
        private Bitmap _bitmap;
        private BitmapSource _bitmapSource;
        private int mFrameCount = 1;
        private int mCurrentFrame;
        private FrameDimension frameDimension;

        /// <summary>
        /// 动画播放完触发
        /// </summary>
        public event System.EventHandler OnAnimationCompleted;
        /// <summary>
        /// 开始动画
        /// </summary>
        public void StartAnimate()
        {
            // ImageAnimator calls OnFrameChanged from a background thread at each frame delay.
            ImageAnimator.Animate(_bitmap, OnFrameChanged);
        }
        /// <summary>
        /// 停止动画
        /// </summary>
        public void StopAnimate()
        {
            // Detaches only the bitmap currently held, so call this before ResetSource or
            // ResetImage replaces that bitmap.
            ImageAnimator.StopAnimate(_bitmap, OnFrameChanged);
        }

        /// <summary>
        /// 已废弃
        /// </summary>
        [Obsolete("新版使用ResetSource方法")]
        public void ResetImage(string path)
        {
            Bitmap img = new Bitmap(path);
            _bitmap = img;
            GetImageInfo();
        }

        public void ResetSource(string path)
        {
            // Source shows the file at once, while the Bitmap read from the same path supplies the
            // later frames.
            Source = new BitmapImage(new Uri(path, UriKind.Absolute));
            Bitmap img = new Bitmap(path);
            _bitmap = img;
            GetImageInfo();
        }

        public void ResetImage(Stream stream)
        {
            Bitmap img = new System.Drawing.Bitmap(stream);
            _bitmap = img;
            GetImageInfo();
        }
        /// <summary>
        /// 跳到指定帧
        /// </summary>
        /// <param name="frame"></param>
        public void GotoFrame(int frame)
        {
            mCurrentFrame = frame;
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            this.Loaded += new RoutedEventHandler(AnimatedGIFControl_Loaded);
            this.Unloaded += new RoutedEventHandler(AnimatedGIFControl_Unloaded);
        }

        private void AnimatedGIFControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (Properties.Resources.ProgressIndicator != null)
            {
                _bitmap = Properties.Resources.ProgressIndicator as Bitmap;
                this.Width = _bitmap.Width;
                this.Height = _bitmap.Height;
                _bitmapSource = GetBitmapSource();
                Source = _bitmapSource;
            }
        }

        private void AnimatedGIFControl_Unloaded(object sender, RoutedEventArgs e)
        {
            StopAnimate();
        }

        private void GetImageInfo()
        {
            lock (_bitmap)
            {
                mCanAnimate = ImageAnimator.CanAnimate(_bitmap);
                if (mCanAnimate)
                {
                    Guid[] guids = _bitmap.FrameDimensionsList;
                    // Uses the first frame dimension reported by the image; GetFrameCount counts
                    // frames along it.
                    frameDimension = new FrameDimension(guids[0]);
                    mFrameCount = _bitmap.GetFrameCount(frameDimension);
                }
                mCurrentFrame = 0;
            }
        }

        /// <summary>
        /// Runs on the animator's thread, so the frame work is queued to the Dispatcher instead of
        /// touching the Image here.
        /// </summary>
        private void OnFrameChanged(object sender, EventArgs e)
        {
            // Updates UI
            this.Dispatcher.BeginInvoke(
                DispatcherPriority.Normal,
                new FrameUpdatedEventHandler(this.FrameUpdatedCallback));
        }

        private void FrameUpdatedCallback()
        {
            mCurrentFrame++;
            if (mCurrentFrame == mFrameCount)
            {
                if (OnAnimationCompleted != null)
                {
                    // Fires only when the counter equals mFrameCount exactly; the counter keeps
                    // rising afterwards and is reset only by GetImageInfo or GotoFrame.
                    OnAnimationCompleted(_bitmap, null);
                }
            }

            // Get the new frame
            ImageAnimator.UpdateFrames();

            if (_bitmapSource != null)
            {
                _bitmapSource.Freeze();
            }
            _bitmapSource = GetBitmapSource();
            Source = _bitmapSource;

            InvalidateVisual();
        }

        private BitmapSource GetBitmapSource()
        {
            IntPtr handle = IntPtr.Zero;
            try
            {
                // GetHbitmap copies the frame selected by UpdateFrames into a new GDI bitmap, and
                // CreateBitmapSourceFromHBitmap copies it again, so the handle can be deleted in
                // finally even if the conversion throws.
                handle = _bitmap.GetHbitmap();
                _bitmapSource = Imaging.CreateBitmapSourceFromHBitmap(
                handle, IntPtr.Zero, Int32Rect.Empty,
                BitmapSizeOptions.FromEmptyOptions());
            }
            finally
            {
                if (handle != IntPtr.Zero)
                {
                    DeleteObject(handle);
                }
            }

            return _bitmapSource;
        }
    }
}
