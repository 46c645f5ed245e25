/*
 * Input models for requesting a payment token, one for REST and one for SOAP, validated by
 * Required attributes with Persian messages. Both demand the two keys, the merchant and terminal
 * numbers and an amount. Only the REST model also demands a signing key, and every other field is
 * optional.
 */
using System.ComponentModel.DataAnnotations;
namespace ZalvaTro.Models
{
    public class TokenRestMetaModel
    {
        [Required(ErrorMessage = "کلید اول الزامی است")]
        public string FirstKey { get; set; }
        [Required(ErrorMessage = "کلید دوم الزامی است")]
        public string SecondKey { get; set; }
        [Required(ErrorMessage = "کلید امضا الزامی است")]
        public string SignKey { get; set; }
        [Required(ErrorMessage = "شماره پذیرنده الزامی است")]
        public string MerchantID { get; set; }
        [Required(ErrorMessage = "شماره پایانه الزامی است")]
        public string TerminalID { get; set; }
        /// <summary>
        /// Amount is nullable so Required can catch a missing amount; a plain long would default to
        /// 0 and always pass. An explicit 0 still passes.
        /// </summary>
        [Required(ErrorMessage = "مبلغ الزامی است")]
        public long? Amount { get; set; }
        public string InvoiceNo { get; set; }
        public string DocDate { get; set; }
        public string PayerName { get; set; }
        public string PayerNumber { get; set; }
        public string PayerEmail { get; set; }
        public string Dsc { get; set; }
        public string ExtraInf { get; set; }
        public string OrderID { get; set; }
        public string SignData { get; set; }
        public string ReturnURL { get; set; }
        /// <summary>
        /// AppExtraInf arrives here as a string, unlike the structured TokenModels.AppExtraInf
        /// class.
        /// </summary>
        public string AppExtraInf { get; set; }
    }
    public class TokenSoapMetaModel
    {
        [Required(ErrorMessage = "کلید اول الزامی است")]
        public string FirstKey { get; set; }
        [Required(ErrorMessage = "کلید دوم الزامی است")]
        public string SecondKey { get; set; }
        [Required(ErrorMessage = "شماره پذیرنده الزامی است")]
        public string MerchantID { get; set; }
        [Required(ErrorMessage = "شماره پایانه الزامی است")]
        public string TerminalID { get; set; }
        /// <summary>
        /// Same nullable-amount rule as the REST model: null fails, any number passes.
        /// </summary>
        [Required(ErrorMessage = "مبلغ الزامی است")]
        public long? Amount { get; set; }
        public string InvoiceNo { get; set; }
        public string DocDate { get; set; }
        public string PayerName { get; set; }
        public string PayerNumber { get; set; }
        public string PayerEmail { get; set; }
        public string Dsc { get; set; }
        public string ExtraInf { get; set; }
        public string OrderID { get; set; }
        public string SignData { get; set; }
        public string ReturnURL { get; set; }
        public string AppExtraInf { get; set; }
    }
}
