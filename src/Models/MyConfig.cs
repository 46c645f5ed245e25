namespace ZalvaTro.Models
{
    /// <summary>
    /// The "MyConfig" section of appsettings.json: where the gateway's SOAP service and payment pages are.
    /// </summary>
    public class MyConfig
    {
        public string IPGWebSrvcURL { get; set; }
        public string IPGRouteSrvcURL { get; set; }
    }
}
