using System.Windows;

namespace CryptoToolUI
{
    /// <summary>
    /// The program starts by opening MainWindow, which creates the view model.
    /// </summary>
    public partial class App : Application
    {
    }
}
