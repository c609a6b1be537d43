/*
 * Event argument that carries one text message, stored as given by the constructor.
 */
using System;

namespace DanmuPro
{
    public class StringMessageEventArgs : EventArgs
    {
        public string message;
        public StringMessageEventArgs(string message)
        {
            this.message = message;
        }
    }
}
