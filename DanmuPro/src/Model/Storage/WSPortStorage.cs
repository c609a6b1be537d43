/*
 * Holds one port number chosen by Network.RandomUsableIPPort with bounds 10000 and 65535 when
 * Instance() is first called. Later calls return the same object, and Port's setter can replace
 * the value.
 */
using CalabashTools;

namespace DanmuPro.Model.Storage
{
    class WSPortStorage
    {
        private static WSPortStorage _instance;

        internal int Port { get; set; }

        private WSPortStorage()
        {
            this.Port = Network.RandomUsableIPPort(10000, 65535);
        }

        internal static WSPortStorage Instance()
        {
            if (null == WSPortStorage._instance)
            {
                WSPortStorage._instance =
                    new WSPortStorage();
            }
            return WSPortStorage._instance;
        }
    }
}
