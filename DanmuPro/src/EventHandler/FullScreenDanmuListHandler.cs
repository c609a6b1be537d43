/*
 * Declares a full-screen list handler that has only an empty constructor.
 */
using System;

namespace DanmuPro.EventHandler
{
    class FullScreenDanmuListHandler
    {
        public FullScreenDanmuListHandler()
        {

        }
    }
}
