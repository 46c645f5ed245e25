/*
 * Input models for payment and reverse calls over REST and SOAP. Model binding checks their
 * data-annotation Required rules, each with its own Persian message, before an action uses them.
 * The two plain payment models need the same three fields, while the reverse models add keys and
 * an optional SignData.
 */
using System.ComponentModel.DataAnnotations;
namespace ZalvaTro.Models
{
    public class PaymentRestMetaModel
    {
        /// <summary>
        /// Required rejects null, empty and whitespace-only strings, so each of these must carry
        /// text.
        /// </summary>
        [Required(ErrorMessage = "شماره پذیرنده الزامی است")]
        public string MerchantID { get; set; }
        [Required(ErrorMessage = "شماره پایانه الزامی است")]
        public string TerminalID { get; set; }
        [Required(ErrorMessage = "توکن الزامی است")]
        public string Token { get; set; }
    }
    public class PaymentReverseRestMetaModel
    {
        [Required(ErrorMessage = "کلید اول الزامی است")]
        public string FirstKey { get; set; }
        [Required(ErrorMessage = "کلید دوم الزامی است")]
        public string SecondKey { get; set; }
        /// <summary>
        /// Only the REST reverse model asks for a signing key; the SOAP reverse model has no such
        /// field.
        /// </summary>
        [Required(ErrorMessage = "کلید امضا الزامی است")]
        public string SignKey { get; set; }
        [Required(ErrorMessage = "شماره پذیرنده الزامی است")]
        public string MerchantID { get; set; }
        [Required(ErrorMessage = "شماره پایانه الزامی است")]
        public string TerminalID { get; set; }
        [Required(ErrorMessage = "توکن الزامی است")]
        public string Token { get; set; }
        /// <summary>
        /// SignData has no attribute, so it may still be null or empty after validation passes.
        /// </summary>
        public string SignData { get; set; }
    }
    public class PaymentReverseSoapMetaModel
    {
        [Required(ErrorMessage = "کلید اول الزامی است")]
        public string FirstKey { get; set; }
        [Required(ErrorMessage = "کلید دوم الزامی است")]
        public string SecondKey { get; set; }
        [Required(ErrorMessage = "شماره پذیرنده الزامی است")]
        public string MerchantID { get; set; }
        [Required(ErrorMessage = "شماره پایانه الزامی است")]
        public string TerminalID { get; set; }
        [Required(ErrorMessage = "توکن الزامی است")]
        public string Token { get; set; }
        public string SignData { get; set; }
    }
    /// <summary>
    /// Confirm sends the same fields as reverse.
    /// </summary>
    public class PaymentConfirmSoapMetaModel : PaymentReverseSoapMetaModel
    {
    }
    /// <summary>
    /// Same fields and rules as PaymentRestMetaModel, kept as a separate type for the SOAP calls.
    /// </summary>
    public class PaymentSoapMetaModel
    {
        [Required(ErrorMessage = "شماره پذیرنده الزامی است")]
        public string MerchantID { get; set; }
        [Required(ErrorMessage = "شماره پایانه الزامی است")]
        public string TerminalID { get; set; }
        [Required(ErrorMessage = "توکن الزامی است")]
        public string Token { get; set; }
    }
}
