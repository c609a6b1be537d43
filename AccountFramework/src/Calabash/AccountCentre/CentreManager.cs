/*
 * Lazily creates one manager that keeps the AccountCentrer singleton and the
 * SeriesSignInMapStorage instance, and starts the centre through it.
 */
using Calabash.AccountCentre.Storage;

namespace Calabash.AccountCentre
{
    internal class CentreManager {

        AccountCentrer _centrer;
        SeriesSignInMapStorage _seriesSignInMapStorage;

        private CentreManager() {
            if (_centrer == null)
            {
                _centrer = AccountCentrer.Instance();
            }
            if (_seriesSignInMapStorage == null) {
                _seriesSignInMapStorage = SeriesSignInMapStorage.Instance();
            }
        }
        private static CentreManager _instance;
        /// <summary>
        /// Later calls return the same manager, so both dependencies are fetched only once.
        /// </summary>
        internal static CentreManager Instance() {
            if (_instance == null) {
                _instance = new CentreManager();
            }
            return _instance;
        }

        /// <summary>
        /// Does nothing when no centre is held; otherwise it starts the centre's host.
        /// </summary>
        internal void Start() {
            if (_centrer != null)
            {
                _centrer.Start();
            }
        }
    }
}
