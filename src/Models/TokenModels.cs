/*
 * Holds the payer details sent with a token request, with Display Order fixing their sequence from
 * 0 to 5. Also holds the token returned on top of the shared response type.
 */
using System.ComponentModel.DataAnnotations;
namespace ZalvaTro.Models
{
    public class TokenModels
    {
        public class AppExtraInf
        {
            [Display(Order = 0)]
            public string PayerNm { get; set; }

            [Display(Order = 1)]
            public string PayerMobile { get; set; }

            [Display(Order = 2)]
            public string PayerEmail { get; set; }

            [Display(Order = 3)]
            public string PayerIP { get; set; }

            [Display(Order = 4)]
            public string Descr { get; set; }

            /// <summary>
            /// As a plain long, PayTitleID is 0 when unset rather than null.
            /// </summary>
            [Display(Order = 5)]
            public long PayTitleID { get; set; }
        }
        public class TokenResponse : ZalvaTro.Models.DefaultModels.Response
        {
            public string Token { get; set; }
        }
    }
}
