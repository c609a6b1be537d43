/*
 * Request message carrying only a room, tagged SignInDateFactor and registered under code 100004,
 * with SignInDateResponse at 200004 as its reply type.
 */
using System;
using Calabash.Business.Score.Model;
using Calabash.Business.Score.Request;
using Calabash.Tools.Model.Protocol;

namespace Calabash.Business.Score.Command.Args
{
    public class SignInDateFactor : RequestMessageImp, IFactor
    {
        public string Type
        {
            get { return "SignInDateFactor"; }
        }
        public UniqueRoom  UniqueRoom { get; set; }
    }
}
