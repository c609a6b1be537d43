/*
 * Pads an int's byte form from ByteUtils into a fixed-length array.
 */
using CalabashTools;
using System;
using System.Collections.Generic;

namespace Calabash.AccountCentre.Utils
{
    class FrameworkUtils
    {
        /// <summary>
        /// Copies the bytes from IntToBytes to the start of a new zero-filled array of the given
        /// length. For example, a 4-byte result with a length of 6 gives those 4 bytes followed by
        /// two zeros, while a length of 2 returns null.
        /// </summary>
        internal static byte[] Convert2Bytes(int x, int lenght) 
        {
            byte[] xbytes = ByteUtils.IntToBytes(x);

            if (xbytes.Length > lenght)
            {
                return null;
            }
            byte[] result = new byte[lenght];
            xbytes.CopyTo(result, 0);
            return result;
        }
    }
}
