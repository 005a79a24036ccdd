/*
 * Backs the rail tables panel. On construction it gathers level names from the active design file
 * and every user DgnLib, then sorts and deduplicates them and binds them to the level combo box.
 * It also binds the colour text box to a default of "5". Each button click forwards to an action
 * on the CSTools instance or to RailTablesMain, so the control itself holds no drawing logic.
 */
using System.Windows;
using System.Windows.Controls;
using Bentley.DgnPlatformNET;
using Bentley.MstnPlatformNET;
using System.Collections.Generic;
using System.Linq;


namespace CSTools.RailTables
{
    /// <summary>
    /// Interaction logic for RailTablesUC.xaml
    /// </summary>
    public partial class RailTablesUC : UserControl
    {
        public string Color { get; set; }
        private List<string> _levelNames;
        public List<string> LevelNames
        {
            get { return _levelNames; }
            set { _levelNames = value; }
        }

        public RailTablesUC()
        {
            Color = "5";
            InitializeComponent();
            // Must run before ItemsSource is assigned: NacitajObsah clears ComboLevels.Items and
            // replaces _levelNames, and WPF rejects changes to Items once an ItemsSource is set.
            NacitajObsah();
            ComboLevels.ItemsSource = LevelNames;
            // DataContext receives the string value itself, so later assignments to the Color
            // property are not seen by the text box.
            TextBoxColor.DataContext = Color;
        }

        private void NacitajObsah()
        {
            ComboLevels.Items.Clear();
            _levelNames = new List<string> {  };

            // aktivny dgn file
            DgnFile dgnFile = Session.Instance.GetActiveDgnFile();
            using (FileLevelCache lc = dgnFile.GetLevelCache())
            {
                uint levelsInDgn = lc.GetLevelCount();
                // Both counts only go to the status bar; the names collected below come from
                // GetHandles on this cache and on each DgnLib's cache.
                uint levelsInAttachedDgnLibs = lc.GetLevelCount(true);
                Bentley.MstnPlatformNET.MessageCenter.Instance.StatusMessage = string.Format("Levels in file: {0}, levels including dgnlibs: {1}.", levelsInDgn, levelsInAttachedDgnLibs);

                LevelHandleCollection levels = lc.GetHandles();
                foreach (LevelHandle level in levels)
                {
                    _levelNames.Add(level.Name);
                }
            }

            // vsetky pripojene dgnlibs
            var dgnLibIterator = new DgnLibIterator(DgnLibSelector.UserDgnLibs);
            foreach (DgnFile file in dgnLibIterator)
            {
                using (FileLevelCache lc = file.GetLevelCache())
                {
                    LevelHandleCollection levels = lc.GetHandles();
                    foreach (LevelHandle level in levels)
                    {
                        _levelNames.Add(level.Name);
                    }
                }
            }

            // Sorting before Distinct keeps the result ordered, because LINQ Distinct yields first
            // occurrences in input order. Names repeated across the file and the libraries appear
            // once.
            _levelNames.Sort();
            _levelNames = _levelNames.Distinct().ToList();
        }

        private void Button_AllRailTables_Click(object sender, RoutedEventArgs e)
        {
            CSTools.Instance().DrawRailTablesAllAlignments();
        }

        private void Button_OneRailTables_Click(object sender, RoutedEventArgs e)
        {
            CSTools.Instance().DrawRailTablesOneAlignment();
        }

        private void Button_RailAlignmentInfo_Click(object sender, RoutedEventArgs e)
        {
            RailTablesMain.RailAlignmentInfo();
        }

        private void Button_Test_Click(object sender, RoutedEventArgs e)
        {
            CSTools.Instance().RailTablesTest();
        }

        private void Button_About_Click(object sender, RoutedEventArgs e)
        {
            CSTools.Instance().AboutCSTools();

        }

        private void Button_RailTabsParams_Click(object sender, RoutedEventArgs e)
        {
            CSTools.Instance().RailTablesParams();
        }

        private void Button_RailTabsPreview_Click(object sender, RoutedEventArgs e)
        {
            CSTools.Instance().RailTablesPreview();

        }

        /// <summary>
        /// Like the other handlers, this passes no arguments from the panel; the target method
        /// works from its own state.
        /// </summary>
        private void Button_RailTabsCants_Click(object sender, RoutedEventArgs e)
        {
            CSTools.Instance().RailTablesCants();
        }
    }
}
