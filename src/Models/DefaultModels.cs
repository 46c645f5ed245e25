namespace ZalvaTro.Models
{
    public class DefaultModels
    {
        /// <summary>
        /// The fields every gateway response carries: ResCod is 0 on success, Message says why not.
        /// </summary>
        public class Response
        {
            public int ResCod { get; set; }
            public string Message { get; set; }
        }
    }
}
