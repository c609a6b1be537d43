/*
 * Attribute holding one integer in Szie; in this code it marks string fields with their UTF-16
 * character capacity.
 */
using System;

namespace Calabash.Business.GameCapture.ShareMemoryDTO
{
    class SerializeMemoryAttr : Attribute
    {
        internal int Szie { get; set; }

        internal SerializeMemoryAttr(int size)
        {
            Szie = size;
        }
    }
}
