namespace Calabash.Business.GameCapture.ShareMemoryDTO
{
    /// <summary>
    /// A record with a fixed binary layout in the overlay's shared memory.
    /// </summary>
    interface IMemorySerializer<T>
    {
        /// <summary>
        /// ShareMemoryService computes offsets from GetSize, so it must equal Serialize's length.
        /// </summary>
        int GetSize();

        byte[] Serialize();
    }
}
