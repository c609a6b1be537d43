/*
 * Request message that imports a batch of SignInFactor entries under code 100009.
 */
using System.Collections.Generic;
using Calabash.Business.Score.Request;
using Calabash.Tools.Model.Protocol;

namespace Calabash.Business.Score.Command.Args
{
    public class SignInImportFactor : RequestMessageImp, IFactor
    {
        public string Type
        {
            get { return "SignInImportFactor"; }
        }

        /// <summary>
        /// Not initialised here, so it stays null unless the sender sets it.
        /// </summary>
        public List<SignInFactor> SignInFactorList { get; set; }

        /// <summary>
        /// Defaults to 100 through _maxCount; nothing in this class checks the list size against
        /// it.
        /// </summary>
        public int MaxCount { get { return _maxCount; }
            set { _maxCount = value; }
        }

        private int _maxCount = 100;
    }
}
