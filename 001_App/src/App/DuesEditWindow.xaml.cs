/*
 * Dialog that edits one dues record bound as its DataContext. On Loaded both combos are filled
 * from the services and preselected, either with the default entries for a new record (Id -1) or
 * with the entries whose ids match the record's current types. Save copies the combo selections
 * onto the record, sends it to DuesService, reloads DuesCache so cached views pick up the change,
 * and closes.
 */
namespace App
{
    using System.Windows;
    using System.Windows.Input;
    using CalendarService;
    using CalendarService.DTO;
    using log4net;

    public sealed partial class DuesEditWindow : DialogWindowBase
    {
        private static readonly ILog Log = LogManager.GetLogger(ResourceStrings.Get(2130863314));

        private DuesDTO currentDues;

        /// <summary>
        /// A new record is expected to carry Id -1, which the Loaded handler treats as new.
        /// </summary>
        public DuesEditWindow(Window owner, DuesDTO dues = null)
        {
            Log.Info(ResourceStrings.Get(2130863131));
            Owner = owner;
            InitializeComponent();
            SetDues(dues);
            Log.Info(ResourceStrings.Get(2130863351));
        }

        private void SetDues(DuesDTO dues)
        {
            Log.Info(ResourceStrings.Get(2130863325));
            currentDues = dues;
            this.DataContext = currentDues;
            Log.Info(ResourceStrings.Get(2130863242));
        }

        private void CloseIndicator_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Close();
        }

        private void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            // SelectedItem is null when nothing is selected, so the type on the record is cleared
            // then.
            currentDues.TransactionType = TransactionTypeCombo.SelectedItem as TransactionType;
            currentDues.DuesSourceType = DuesSourceTypeCombo.SelectedItem as DuesSourceType;
            DuesService.UpdateDues(new DuesDTO[] { currentDues });
            DuesCache.GetInstance().Load();
            Close();
        }

        private void DuesEditWindow_Loaded(object sender, RoutedEventArgs e)
        {
            Log.Info(ResourceStrings.Get(2130861814));
            TransactionTypeCombo.ItemsSource = DataService.GetTransactionTypes(false);
            DuesSourceTypeCombo.ItemsSource = DuesService.GetDuesSourceTypes(false);

            // For a new record (Id -1) the first default entry wins; otherwise the first entry
            // whose id matches the record's type. Matching is by id, so the record's own type
            // object need not be in the list.
            foreach (TransactionType transactionType in TransactionTypeCombo.ItemsSource)
            {
                if (currentDues.Id == -1L && transactionType.IsDefault)
                {
                    TransactionTypeCombo.SelectedItem = transactionType;
                    break;
                }
                if (currentDues.TransactionType != null && transactionType.TransactionTypeId == currentDues.TransactionType.TransactionTypeId)
                {
                    TransactionTypeCombo.SelectedItem = transactionType;
                    break;
                }
            }

            // Same selection rule for source types, with the Selected flag marking the entry to
            // preselect for a new record.
            foreach (DuesSourceType sourceType in DuesSourceTypeCombo.ItemsSource)
            {
                if (currentDues.Id == -1L && sourceType.Selected)
                {
                    DuesSourceTypeCombo.SelectedItem = sourceType;
                    break;
                }
                if (currentDues.DuesSourceType != null && sourceType.DuesSourceTypeId == currentDues.DuesSourceType.DuesSourceTypeId)
                {
                    DuesSourceTypeCombo.SelectedItem = sourceType;
                    break;
                }
            }
            Log.Info(ResourceStrings.Get(2130861782));
        }
    }
}
