// App start-up support: splash cache and the periodic GC schedule.
using CalabashTools;
using DanmuPro.Model;
using System;
using System.IO;
using System.Threading.Tasks;

namespace DanmuPro.Support
{
    class AppSupport : ISupport
    {
        private const string SPLASH_CACHE_FILENAME = "splash_cache.json";
        /// <summary>
        /// 60 * 1000 milliseconds gives one collection every 60 seconds.
        /// </summary>
        private const int GC_INTERVAL_MILLIS = 60 * 1000;

        private readonly SplashSupport _splashSupport = new SplashSupport();

        /// <summary>
        /// Keeps the start-up guide cache that the splash dialog reads from the app folder: a
        /// newer one is saved under application data; a missing one is put back from there.
        /// </summary>
        internal void LoadSplashCache()
        {
            try
            {
                string current = Path.Combine(DirectoryBLL.CurrentDirectory, SPLASH_CACHE_FILENAME);
                string saved = Path.Combine(_splashSupport.GetSplashConfigSavePath(), SPLASH_CACHE_FILENAME);
                SplashDisplayModel model = SerializeJson<SplashDisplayModel>.Instance(FileIO.ReadFromFile(current));
                SplashDisplayModel cache = SerializeJson<SplashDisplayModel>.Instance(FileIO.ReadFromFile(saved));
                if (model != null)
                {
                    if (_splashSupport.NeedResaveSplashCache(cache, model))
                    {
                        FileIO.Write2File(saved, SerializeJson<SplashDisplayModel>.ConvertJson(model));
                    }
                }
                else if (cache != null && !_splashSupport.NeedResaveSplashCache(cache, cache))
                {
                    // The saved copy is put back only when NeedResaveSplashCache returns false
                    // while checking that copy against itself.
                    FileIO.Write2File(current, SerializeJson<SplashDisplayModel>.ConvertJson(cache));
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged and swallowed, so start-up goes on without the cache.
                CalabashTools.Log.Write(ex.Message, CalabashTools.Log.LogType.ERROR);
            }
        }

        /// <summary>Collects garbage once a minute for the life of the app.</summary>
        internal void GCScheduleAsync()
        {
            // The loop has no exit or cancellation, so this task runs until the process ends.
            Task.Run(async () =>
            {
                while (true)
                {
                    await Task.Delay(GC_INTERVAL_MILLIS);
                    GC.Collect();
                    // The wait happens on a pool thread, not on the UI thread.
                    GC.WaitForPendingFinalizers();
                }
            });
        }
    }
}
