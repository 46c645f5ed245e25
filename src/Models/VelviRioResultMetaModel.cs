/*
 * Plain result shape echoing the merchant, order, payer and token fields of a request, plus a
 * message and a success flag. It carries no validation attributes.
 */
using System.ComponentModel.DataAnnotations;
namespace ZalvaTro.Models
{
    public class VelviRioResultMetaModel
    {
        public string MerchantID { get; set; }
        public string TerminalID { get; set; }
        
        public string InvoiceNo { get; set; }
        public string PayerName { get; set; }
        public string PayerNumber { get; set; }
        public string PayerEmail { get; set; }
        public string Dsc { get; set; }
        public string ExtraInf { get; set; }
        public string OrderID { get; set; }
        public string AppExtraInf { get; set; }
        public string Token { get; set; }

        public string Message { get; set; }
        /// <summary>
        /// IsSuccess is false unless set.
        /// </summary>
        public bool IsSuccess { get; set; }
    }
}
