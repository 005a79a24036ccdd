/*
 * Code-behind for the dashboard buttons. Each click handler only forwards to the add-in: most call
 * a method on CSTools.Instance(), the element info button calls ElementsInfo.Show, and the two
 * parameter buttons open Parameters.
 */
using System.Windows;
using System.Windows.Controls;

using Bentley.MstnPlatformNET;

using CSTools.Common;

namespace CSTools.Deshboard
{
    /// <summary>
    /// Interaction logic for DeshboardUC.xaml
    /// </summary>
    public partial class DeshboardUC : UserControl
    {
        public DeshboardUC()
        {
            InitializeComponent();
        }

        private void Button_AlignmentsInfo_Click(object sender, RoutedEventArgs e)
        {
            CSTools.Instance().Alignments();
        }

        private void Button_ElementsInfo_Click(object sender, RoutedEventArgs e)
        {
            ElementsInfo.Show();
        }

        private void Button_CantsDialog_Click(object sender, RoutedEventArgs e)
        {
            CSTools.Instance().RailCantDialog();
        }

        /// <summary>
        /// ShowDialog blocks until the form closes; Button_Parametre_cesty_Click opens
        /// the same Parameters form, which holds the rail and the road values.
        /// </summary>
        private void Button_Parametre_železnice_Click(object sender, RoutedEventArgs e)
        {
            new Parameters().ShowDialog();
        }

        private void Button_Popis_železnicu_Click(object sender, RoutedEventArgs e)
        {
            CSTools.Instance().RailDrawOne();
        }

        private void Button_Parametre_cesty_Click(object sender, RoutedEventArgs e)
        {
            new Parameters().ShowDialog();
        }

        private void Button_Popis_cestu_Click(object sender, RoutedEventArgs e)
        {
            CSTools.Instance().RoadDrawOne();
        }


        private void Button_LogFile_Click(object sender, RoutedEventArgs e)
        {
            CSTools.Instance().ShowLogFile();
        }

        private void Button_About_Click(object sender, RoutedEventArgs e)
        {
            CSTools.Instance().AboutCSTools();
        }

    }
}
