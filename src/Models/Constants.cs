/*
 * Holds the keys and the terminal and merchant ids that the controller's GET actions copy into
 * forms as prefilled values.
 */
namespace ZalvaTro.Models
{
    public static class Constants
    {
        public const string FirstKey = "YOUR_FIRST_KEY";
        public const string SecondKey = "YOUR_SECOND_KEY";
        public const string SignKey = "YOUR_SIGN_KEY";
        public const string TerminalId = "YOUR_TERMINAL_ID";
        public const string MerchantId = "YOUR_MERCHANT_ID";
    }
}
