using System.Windows;
using navonline.syrorel.Managers;

namespace navonline.wpf
{
    /// <summary>
    /// Sends the invoice whose bizfej code is ID and shows the transaction id, or the error reply.
    /// </summary>
    public partial class SendWindow : Window
    {
        public int ID { get; set; }

        public SendWindow()
        {
            InitializeComponent();
        }

        void SendClick(object sender, RoutedEventArgs e)
        {
            var result = NavSyrorelManager.SendInvoice(ID);
            if (result.ErrorResponse.IsAnyError)
            {
                ShowErrorWindow w = new ShowErrorWindow();
                w.SetData(result.ErrorResponse);
                w.ShowDialog();
                return;
            }
            ResultText.Text = "Tranzakció: " + result.TransactionID;
        }
    }
}
