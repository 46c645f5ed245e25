namespace ZenleVia {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Tools.ServiceModel.Svcutil", "2.0.2")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="https://rt.velvirio.com/", ConfigurationName="ZenleVia.ZenleViaSoap")]
    public interface ZenleViaSoap {
        
        [System.ServiceModel.OperationContractAttribute(Action="https://rt.velvirio.com/WebServiceTest", ReplyAction="*")]
        System.Threading.Tasks.Task<WebServiceTestResponse> WebServiceTestAsync(WebServiceTestRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://rt.velvirio.com/GetToken2", ReplyAction="*")]
        System.Threading.Tasks.Task<GetToken2Response> GetToken2Async(GetToken2Request request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://rt.velvirio.com/GetToken", ReplyAction="*")]
        System.Threading.Tasks.Task<GetTokenResponse> GetTokenAsync(GetTokenRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://rt.velvirio.com/Confirm", ReplyAction="*")]
        System.Threading.Tasks.Task<ConfirmResponse> ConfirmAsync(ConfirmRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://rt.velvirio.com/Confirm2", ReplyAction="*")]
        System.Threading.Tasks.Task<Confirm2Response> Confirm2Async(Confirm2Request request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://rt.velvirio.com/Reverse", ReplyAction="*")]
        System.Threading.Tasks.Task<ReverseResponse> ReverseAsync(ReverseRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://rt.velvirio.com/Reverse2", ReplyAction="*")]
        System.Threading.Tasks.Task<Reverse2Response> Reverse2Async(Reverse2Request request);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://rt.velvirio.com/TransactionListByInvoiceNo", ReplyAction="*")]
        System.Threading.Tasks.Task<TransactionListByInvoiceNoResponse> TransactionListByInvoiceNoAsync(TransactionListByInvoiceNoRequest request);
    }
}
