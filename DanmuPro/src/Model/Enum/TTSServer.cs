/*
 * Three speech-synthesis server choices; with no explicit values they number 0 to 2, so iFlytek is
 * the default.
 */
using System;

namespace DanmuPro.Model.Enum
{
    internal enum TTSServer
    {
        iFlytek,
        USC,
        Baidu,
    }
}
