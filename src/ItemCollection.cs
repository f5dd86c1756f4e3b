using System.Collections.ObjectModel;

namespace CryptoToolUI
{
    /// <summary>
    /// The input zip files of the crypto task, shown in the source list.
    /// </summary>
    public class ItemCollection : ObservableCollection<InputItem>
    {
    }
}
