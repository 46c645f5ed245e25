// The client, messages and data types that go with the ZenleViaSoap interface.
// Results reuse the app's models: TokenModels.TokenResponse and PaymentModels.ConfReverse.
[assembly: System.Runtime.Serialization.ContractNamespace("https://rt.velvirio.com/", ClrNamespace = "ZenleVia")]
[assembly: System.Runtime.Serialization.ContractNamespace("https://rt.velvirio.com/", ClrNamespace = "ZalvaTro.Models")]

namespace ZenleVia {
    using System.ServiceModel;
    using System.Threading.Tasks;
    using ZalvaTro.Models;
    
    /// <summary>
    /// Fields of a GetToken request, written as the children of its param element. Amount is a
    /// long, so it carries whole currency units only.
    /// </summary>
    public class GenerateToken {
        public string UserName { get; set; }
        public string Password { get; set; }
        public string MerchantID { get; set; }
        public string TerminalID { get; set; }
        public long Amount { get; set; }
        public string InvoiceNo { get; set; }
        public string DocDate { get; set; }
        public string OrderID { get; set; }
        public string ExtraInf { get; set; }
        public string ReturnURL { get; set; }
        public string SignData { get; set; }
        public AppExtraInf AppExtraInf { get; set; }
    }
    
    /// <summary>
    /// Adds no members to TokenModels.AppExtraInf, so on the wire it carries exactly the base
    /// type's payer fields.
    /// </summary>
    public class AppExtraInf : TokenModels.AppExtraInf {
    }
    
    /// <summary>
    /// Shared by Confirm and Reverse. Token picks the payment, and the credential and terminal
    /// fields go along with it in each call.
    /// </summary>
    public class PaymentRequest {
        public string UserName { get; set; }
        public string Password { get; set; }
        public string MerchantID { get; set; }
        public string TerminalID { get; set; }
        public string Token { get; set; }
        public string SignData { get; set; }
    }
    
    /// <summary>
    /// Becomes the GetToken element itself, and its one property is written as the nested param
    /// element, so renaming param would change the XML the service receives.
    /// </summary>
    public class GetTokenRequestBody {
        public GenerateToken param { get; set; }
        public GetTokenRequestBody() { }
        public GetTokenRequestBody(GenerateToken param) { this.param = param; }
    }
    
    /// <summary>
    /// GetTokenResult reuses the app's TokenModels.TokenResponse. The assembly-level
    /// ContractNamespace attributes map both ZenleVia and ZalvaTro.Models to the service namespace;
    /// without them these model types would serialize under a namespace derived from their CLR
    /// namespace, and the reply's fields would not be matched when read.
    /// </summary>
    public class GetTokenResponseBody {
        public TokenModels.TokenResponse GetTokenResult { get; set; }
    }
    
    public class ConfirmRequestBody {
        public PaymentRequest param { get; set; }
        public ConfirmRequestBody() { }
        public ConfirmRequestBody(PaymentRequest param) { this.param = param; }
    }
    
    public class ConfirmResponseBody {
        public PaymentModels.ConfReverse ConfirmResult { get; set; }
    }
    
    public class ReverseRequestBody {
        public PaymentRequest param { get; set; }
        public ReverseRequestBody() { }
        public ReverseRequestBody(PaymentRequest param) { this.param = param; }
    }
    
    public class ReverseResponseBody {
        public PaymentModels.ConfReverse ReverseResult { get; set; }
    }
    
    /// <summary>
    /// IsWrapped=false puts no extra element around the body, so the Body member, named GetToken in
    /// the service namespace, is the sole child of the SOAP body. The other five message types
    /// follow the same pattern, using the operation name or its Response form.
    /// </summary>
    [MessageContract(IsWrapped=false)]
    public class GetTokenRequest {
        [MessageBodyMember(Name="GetToken", Namespace="https://rt.velvirio.com/", Order=0)]
        public GetTokenRequestBody Body;
        public GetTokenRequest() { }
        public GetTokenRequest(GetTokenRequestBody Body) { this.Body = Body; }
    }
    
    [MessageContract(IsWrapped=false)]
    public class GetTokenResponse {
        [MessageBodyMember(Name="GetTokenResponse", Namespace="https://rt.velvirio.com/", Order=0)]
        public GetTokenResponseBody Body;
    }
    
    [MessageContract(IsWrapped=false)]
    public class ConfirmRequest {
        [MessageBodyMember(Name="Confirm", Namespace="https://rt.velvirio.com/", Order=0)]
        public ConfirmRequestBody Body;
        public ConfirmRequest() { }
        public ConfirmRequest(ConfirmRequestBody Body) { this.Body = Body; }
    }
    
    [MessageContract(IsWrapped=false)]
    public class ConfirmResponse {
        [MessageBodyMember(Name="ConfirmResponse", Namespace="https://rt.velvirio.com/", Order=0)]
        public ConfirmResponseBody Body;
    }
    
    [MessageContract(IsWrapped=false)]
    public class ReverseRequest {
        [MessageBodyMember(Name="Reverse", Namespace="https://rt.velvirio.com/", Order=0)]
        public ReverseRequestBody Body;
        public ReverseRequest() { }
        public ReverseRequest(ReverseRequestBody Body) { this.Body = Body; }
    }
    
    [MessageContract(IsWrapped=false)]
    public class ReverseResponse {
        [MessageBodyMember(Name="ReverseResponse", Namespace="https://rt.velvirio.com/", Order=0)]
        public ReverseResponseBody Body;
    }
    
    // Operations the app does not call: just enough for the interface to compile.
    public class WebServiceTestRequest { }
    public class WebServiceTestResponse { }
    public class GetToken2Request { }
    public class GetToken2Response { }
    public class Confirm2Request { }
    public class Confirm2Response { }
    public class Reverse2Request { }
    public class Reverse2Response { }
    public class TransactionListByInvoiceNoRequest { }
    public class TransactionListByInvoiceNoResponse { }
    
    /// <summary>
    /// Each operation forwards to Channel, the proxy ClientBase provides for the ZenleViaSoap
    /// contract. A SOAP fault or transport failure comes out as an exception when the returned task
    /// is awaited.
    /// </summary>
    public class ZenleViaSoapClient : ClientBase<ZenleViaSoap>, ZenleViaSoap {
        
        public enum EndpointConfiguration {
            ZenleViaSoap,
        }
        
        public ZenleViaSoapClient(EndpointConfiguration endpointConfiguration, string remoteAddress) :
                base(new BasicHttpBinding(remoteAddress.StartsWith("https:") ? BasicHttpSecurityMode.Transport : BasicHttpSecurityMode.None),
                    new EndpointAddress(remoteAddress)) {
        }
        
        public Task<WebServiceTestResponse> WebServiceTestAsync(WebServiceTestRequest request) => Channel.WebServiceTestAsync(request);
        public Task<GetToken2Response> GetToken2Async(GetToken2Request request) => Channel.GetToken2Async(request);
        public Task<GetTokenResponse> GetTokenAsync(GetTokenRequest request) => Channel.GetTokenAsync(request);
        /// <summary>
        /// Confirm and Reverse send the same PaymentRequest shape; only the SOAP action and the
        /// wrapper element names differ.
        /// </summary>
        public Task<ConfirmResponse> ConfirmAsync(ConfirmRequest request) => Channel.ConfirmAsync(request);
        public Task<Confirm2Response> Confirm2Async(Confirm2Request request) => Channel.Confirm2Async(request);
        public Task<ReverseResponse> ReverseAsync(ReverseRequest request) => Channel.ReverseAsync(request);
        public Task<Reverse2Response> Reverse2Async(Reverse2Request request) => Channel.Reverse2Async(request);
        public Task<TransactionListByInvoiceNoResponse> TransactionListByInvoiceNoAsync(TransactionListByInvoiceNoRequest request) => Channel.TransactionListByInvoiceNoAsync(request);
    }
}
