/*
 * Event argument that carries a BlockConfirm object, stored in an internal field by the
 * constructor.
 */
using Calabash.Protocol.GameCapture.PluginDTO;
using System;

namespace DanmuPro
{
    class CaptureRespEventArgs : EventArgs
    {
        internal BlockConfirm config;

        internal CaptureRespEventArgs(BlockConfirm config)
        {
            this.config = config;
        }
    }
}
