namespace RealtimeInfo.Model
{
    /// <summary>
    /// Three strings: a business code, a name and a status.
    /// </summary>
    public class CategoryStatus
    {
        public string BizCode { get; set; }
        public string Name { get; set; }
        public string Status { get; set; }
    }
}
