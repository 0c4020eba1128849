using System.Windows;
using navonline.core.NAVClasses;

namespace navonline.wpf
{
    /// <summary>
    /// Shows an error reply of the online invoice API: its result and technical messages.
    /// </summary>
    public partial class ShowErrorWindow : Window
    {
        public ShowErrorWindow()
        {
            InitializeComponent();
        }

        public void SetData(GeneralErrorResponse error)
        {
            ResultText.Text = error.Result.funcCode + " " + error.Result.errorCode + ": " + error.Result.message;
            MessageList.ItemsSource = error.TechnicalValidationMessages;
        }
    }
}
