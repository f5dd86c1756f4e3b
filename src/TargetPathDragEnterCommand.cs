namespace CryptoToolUI
{
    /// <summary>
    /// The output folder box takes a dropped folder as the key store box does.
    /// </summary>
    public class TargetPathDragEnterCommand : MachineKeyListDragEnterCommand
    {
        public TargetPathDragEnterCommand(ViewModel viewModel)
            : base(viewModel)
        {
        }
    }
}
