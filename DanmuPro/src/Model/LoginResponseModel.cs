/*
 * Login reply shape: a code, a message, a seconds stamp and a list of name and token pairs that
 * starts out empty.
 */
using System.Collections.Generic;

namespace DanmuPro.Model
{
    internal class LoginResponseModel
    {
        public int code { get; set; }
        public string msg { get; set; }
        public int secondstamp { get; set; }
        public List<Data> data = new List<Data>();        

        public class Data {
            public string name { get; set; }
            public string token { get; set; }
        }
    }
}
