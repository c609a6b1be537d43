/*
 * Internal event argument that wraps a list of SignInDanmu entries, storing the constructor's list
 * reference in an internal field.
 */
using DanmuPro.OtherModule.SignIn;
using System;
using System.Collections.Generic;

namespace DanmuPro
{
    class SignInDanmuMessageEventArgs : EventArgs
    {
        internal List<SignInDanmu> danmus;

        internal SignInDanmuMessageEventArgs(List<SignInDanmu> danmus)
        {
            this.danmus = danmus;
        }
    }
}
