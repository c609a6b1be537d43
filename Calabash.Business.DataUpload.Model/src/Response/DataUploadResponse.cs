/*
 * Response shapes for data upload calls: a shared Code and Msg, with check responses carrying a
 * Time value and upload responses an IsFull flag in Data.
 */
namespace Calabash.Business.DataUpload.Model.Response
{
    public class DataUploadResponse
    {
        public int Code { get; set; }

        public string Msg { get; set; }
    }

    public class CheckResponse : DataUploadResponse
    {
        public CheckResponseData Data { get; set; }
    }

    public class CheckResponseData
    {
        public int Time { get; set; }
    }

    public class UploadResponse : DataUploadResponse
    {
        public UploadResponseData Data { get; set; }
    }

    public class UploadResponseData
    {
        public bool IsFull { get; set; }
    }

}
