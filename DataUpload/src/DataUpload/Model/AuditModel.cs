namespace DataUpload.Model
{
    /// <summary>
    /// Body of the audit check posted before an upload (HandlerBLL.CheckAudit); sent as JSON.
    /// </summary>
    public class AuditModel
    {
    }
}
