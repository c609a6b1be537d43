namespace DataUpload.Model
{
    /// <summary>
    /// Body of the state check posted before an upload (HandlerBLL.CheckState); sent as JSON.
    /// </summary>
    public class StateModel
    {
    }
}
