/*
 * Data holder pairing a string-keyed dictionary of boolean flags with an integer UpdateTime.
 */
using System.Collections.Generic;

namespace DanmuPro.Model.SignIn
{
    public class SignInAdd
    {
        public Dictionary<string, bool> SignInAddDic
        {
            get; set;
        }
        public int UpdateTime
        {
            get; set;
        }
    }
}
