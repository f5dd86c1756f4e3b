namespace CryptoToolUI
{
    /// <summary>
    /// A pattern zip file in the input list.
    /// </summary>
    public class InputItem
    {
        public string Path { get; set; }
    }
}
