/*
 * Nested payment data shapes. Peyment adds merchant, terminal, order, invoice and token fields to
 * the shared response type. ConfReverse extends it with amount, card and transaction reference
 * fields.
 */
using System.ComponentModel.DataAnnotations;
namespace ZalvaTro.Models
{
    public class PaymentModels
    {
        public class Peyment :ZalvaTro.Models.DefaultModels.Response
        {
            public string MerchantID { get; set; }
            public string TerminalID { get; set; }
            public string OrderID { get; set; }


            public string InvoiceNo { get; set; }
            public string ExtraInf { get; set; }
            /// <summary>
            /// Unlike the meta models, which carry AppExtraInf as a string, this holds the
            /// structured payer object.
            /// </summary>
            public TokenModels.AppExtraInf AppExtraInf { get; set; }
            public string Token { get; set; }
            
        }
        public class ConfReverse : Peyment
        {
            public long Amount { get; set; }
            public string CardNo { get; set; }
            public string TransDate { get; set; }   
            public string TransNo { get; set; }
            public long RefNo { get; set; }
            public string TraceNo { get; set; }
        }
    }
}
