/*
 * A WPF user control whose button click handlers hold no state and each forward to one command on
 * the shared object returned by CSTools.Instance().
 */
using System.Windows;
using System.Windows.Controls;

namespace CSTools.Dashboard
{
    /// <summary>
    /// Interaktionslogik für Dashboard.xaml
    /// </summary>
    public partial class Dashboard : UserControl
    {
        public Dashboard()
        {
            // Builds the controls declared in the XAML, including any MinWidth and MinHeight that
            // WinDashboard reads right after construction.
            InitializeComponent();
        }

        private void Button_About_Click(object sender, RoutedEventArgs e)
        {
            CSTools.Instance().AboutCSTools();
        }

        private void Button_HInfo_Click(object sender, RoutedEventArgs e)
        {
            CSTools.Instance().AlignmentsInfo();
        }

        private void Button_HTables_Click(object sender, RoutedEventArgs e)
        {
            CSTools.Instance().DrawRoadTablesAllAlignments();
        }

        /// <summary>
        /// Unlike the handler above, this calls the single-alignment table command.
        /// </summary>
        private void Button_HTablesInteraktive_Click(object sender, RoutedEventArgs e)
        {
            CSTools.Instance().DrawRoadTablesOneAlignment();
        }

        private void Button_Test_Click(object sender, RoutedEventArgs e)
        {
            CSTools.Instance().CSToolsTest();
        }
    }
}
