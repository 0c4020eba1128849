using System.Windows;
using navonline.syrorel.Managers;

namespace navonline.wpf
{
    /// <summary>
    /// The sent invoices with their stored status, and a button that asks the API for the open ones.
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
            Grid.ItemsSource = NavSyrorelManager.GetSentInvoices();
        }

        void QueryClick(object sender, RoutedEventArgs e)
        {
            NavSyrorelManager.QueryAllInvoiceState();
            Grid.ItemsSource = NavSyrorelManager.GetSentInvoices();
        }
    }
}
