/*
 * A model with a single data member, the RequestId string.
 */
namespace ZalvaTro.Models
{
    public class ErrorViewModel
    {
        public string RequestId { get; set; }
    }
}
