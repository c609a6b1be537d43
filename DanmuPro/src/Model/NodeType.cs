/*
 * Distinguishes a Normal node (0) from a List node (implicitly 1).
 */
using Calabash.Tools.Model.Protocol;
using System.Collections.Generic;

namespace DanmuPro.Model
{
    enum NodeType
    {
        Normal = 0,
        List,
    }
}
