/*
 * Holds four image-source strings in one shared instance, created on the first Instance() call and
 * returned by every later call; the private constructor prevents creation outside the class.
 */
namespace Calabash.Tools.Model.Storage
{
    public class LogoStorage
    {
        private static LogoStorage _instance;

        public string SystemIconSource { get; set; }

        public string CustomIconSource { get; set; }

        public string TitleBackground { get; set; }

        public string FrameBackground { get; set; }

        private LogoStorage()
        {
        }

        public static LogoStorage Instance()
        {
            if (_instance == null)
            {
                _instance = new LogoStorage();
            }
            return _instance;
        }
    }
}
