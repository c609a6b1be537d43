namespace ViewMiddleware.DTO
{
    /// <summary>
    /// Marker interfaces without members; they only tag messages as requests or responses.
    /// </summary>
    public interface IPeldaTorMessage
    {
    }

    public interface IPeldaTorReqMessage : IPeldaTorMessage
    {
    }

    public interface IPeldaTorRespMessage : IPeldaTorMessage
    {
    }
}
