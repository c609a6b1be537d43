namespace ViewMiddleware.ShareMemory
{
    public interface IBroswerShareMemoryService
    {
        void Write(byte[] data);
    }
}
