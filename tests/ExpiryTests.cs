using System;
using Xunit;

namespace CryptoToolUI.Tests
{
    public class ExpiryTests
    {
        [Fact]
        public void MovingTheActivationKeepsTheDaysOrTheExpiryDateByMode()
        {
            ViewModel viewModel = new ViewModel();
            viewModel.ActivationDate = new DateTime(2026, 12, 1);
            viewModel.ExpiryDays = "10";

            // Days mode: the day count stays and the expiry moves along.
            viewModel.IsExpirationByDatePicker = false;
            viewModel.ActivationDate = new DateTime(2026, 12, 5);
            Assert.Equal(new DateTime(2026, 12, 15), viewModel.ExpiryDate);

            // Date mode: the expiry stays and the days are counted again; past it, both meet.
            viewModel.IsExpirationByDatePicker = true;
            viewModel.ActivationDate = new DateTime(2026, 12, 10);
            Assert.Equal("5", viewModel.ExpiryDays);
            viewModel.ActivationDate = new DateTime(2026, 12, 20);
            Assert.Equal(new DateTime(2026, 12, 20), viewModel.ExpiryDate);

            // An expiry before the activation is ignored, and an empty one clears it.
            viewModel.ExpiryDate = new DateTime(2026, 12, 1);
            Assert.Equal(new DateTime(2026, 12, 20), viewModel.ExpiryDate);
            viewModel.SelectedExpiryDate = string.Empty;
            Assert.Null(viewModel.ExpiryDate);
        }
    }
}
