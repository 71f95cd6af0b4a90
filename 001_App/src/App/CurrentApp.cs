using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CalendarService.Common;
using Microsoft.Win32;
namespace App {
    /// <summary>
    /// The main window. Its menu opens the panels in closable tabs, the settings dialogs, the
    /// reminders, the reports and the help; it opens on the calendar once the licence has been
    /// checked, and runs the setup wizard while no company is set up.
    /// </summary>
    public sealed class CurrentApp : Window {
        private static CurrentApp instance;
        private readonly TabControl tabs = new TabControl();
        private readonly MenuItem reportsMenu = new MenuItem { Header = "_Reports" };
        private event EventHandler<CalendarRefreshArgs> calendarRefresh;
        /// <summary>
        /// Font size of the calendar's day buttons; the calendar sets it for its layout and
        /// ApplyDayButtonFontSize applies it.
        /// </summary>
        public double dayBtnFontSize = 12;

        public CurrentApp() {
            instance = this;
            this.WindowState = WindowState.Maximized;
            Menu menu = new Menu();
            AddItem(AddMenu(menu, "_File"), "Log out", () => {
                // The open panels let go of the shared caches before the next user fills them.
                foreach (ClosableTabItem tab in this.tabs.Items) {
                    DisposeContent(tab);
                }
                CurrentSession.Logout();
                LoginWindow login = new LoginWindow();
                Application.Current.MainWindow = login;
                login.Show();
                this.Close();
            });
            MenuItem view = AddMenu(menu, "_View");
            this.AddTab(view, "Calendar", () => new MonthCalendarView());
            this.AddTab(view, "Contacts", () => new ContactFilterPanel());
            this.AddTab(view, "Tasks", () => new TaskListView());
            this.AddTab(view, "Appointments", () => new AppointmentListView());
            this.AddTab(view, "Transactions", () => new TransactionListView());
            this.AddTab(view, "Items", () => new ItemsGridPanel());
            this.AddTab(view, "Dues", () => new DuesListView());
            this.AddTab(view, "Users", () => new UserListPanel());
            foreach (PageLink link in PageLinkCatalog.GetPageLinks()) {
                PageLink page = link;
                this.AddTab(view, page.Title, () => new Frame { Source = page.Address });
            }
            AddItem(view, "Reminders", () => ShowDialog(new DayViewWindow(this)));
            AddItem(view, "Refresh calendar", () => {
                if (this.calendarRefresh != null) {
                    this.calendarRefresh(this, new CalendarRefreshArgs());
                }
            });
            MenuItem settings = AddMenu(menu, "_Settings");
            AddItem(settings, "Setup wizard", () => ShowDialog(new SetupWizardWindow(this)));
            AddItem(settings, "Company", () => ShowDialog(new EmailSettingsWindow(this)));
            AddItem(settings, "E-mail account", () => ShowDialog(new EmailAccountWindow(this)));
            AddItem(settings, "Send an e-mail", () => ShowDialog(new CompanyEmailWindow(this, string.Empty)));
            AddItem(settings, "Income transactions", () => ShowDialog(new TransactionSettingsWindow { Owner = this }));
            AddItem(settings, "Expense transactions", () => ShowDialog(new TransactionSettingsWindow(CalendarService.Constants.expense) { Owner = this }));
            AddItem(settings, "Bank accounts", () => ShowDialog(new BankAccountsWindow(this)));
            AddItem(settings, "Tax codes", () => ShowDialog(new TaxCodeWindow(this)));
            AddItem(settings, "Discount codes", () => ShowDialog(new DiscountCodeWindow(this)));
            AddItem(settings, "Payment methods", () => ShowDialog(new PaymentMethodWindow(this)));
            AddItem(settings, "Task types", () => ShowDialog(new TaskTypeWindow(this)));
            AddItem(settings, "Units", () => ShowDialog(new UnitsEditorWindow(this)));
            AddItem(settings, "Contact types", () => ShowDialog(new ContactTypeWindow(this)));
            menu.Items.Add(this.reportsMenu);
            MenuItem help = AddMenu(menu, "_Help");
            AddItem(help, "Help", () => HelpTopicHelper.ShowHelp(null));
            AddItem(help, "Licence", () => ShowDialog(new LicenseWindow(this)));
            DockPanel.SetDock(menu, Dock.Top);
            DockPanel panel = new DockPanel();
            panel.Children.Add(menu);
            panel.Children.Add(this.tabs);
            this.Content = panel;
            this.CommandBindings.Add(new CommandBinding(ApplicationCommands.Close, this.OnCloseTab));
            this.Loaded += this.OnLoaded;
        }

        internal static DateTime today {
            get { return DateTime.Today; }
        }

        internal static Window GetInstance() {
            return instance;
        }

        internal static Window GetMainWindow() { return GetInstance(); }

        internal static Window GetTopMostWindow() { return GetInstance(); }

        /// <summary>
        /// The window the user is working in, so a dialog opened from it stays on top of it; the
        /// main window when none of the program's windows is active.
        /// </summary>
        internal static Window GetActiveWindow() {
            foreach (Window window in Application.Current.Windows) {
                if (window.IsActive) {
                    return window;
                }
            }
            return instance;
        }

        /// <summary>
        /// Subscribes to the calendar refresh that the menu raises.
        /// </summary>
        internal void AddCalendarRefresh(EventHandler<CalendarRefreshArgs> handler) {
            this.calendarRefresh += handler;
        }

        internal void RemoveCalendarRefresh(EventHandler<CalendarRefreshArgs> handler) {
            this.calendarRefresh -= handler;
        }

        /// <summary>
        /// Publishes dayBtnFontSize as a window resource of the same name, for the day buttons.
        /// </summary>
        internal void ApplyDayButtonFontSize() {
            this.Resources["dayBtnFontSize"] = this.dayBtnFontSize;
        }

        internal void ShowCompanyName(string name) {
            this.Title = name;
        }

        /// <summary>
        /// May be called from a worker thread; the message is shown on the window's own thread.
        /// </summary>
        internal void ShowNoConnectionErrorMessage(string message) {
            this.Dispatcher.BeginInvoke(new Action(() => MessageBox.Show(this, message, this.Title, MessageBoxButton.OK, MessageBoxImage.Error)));
        }

        private void OnLoaded(object sender, RoutedEventArgs e) {
            // Only a valid trial or purchased licence that has not expired lets the program on;
            // otherwise the keys must be activated here, or the program closes.
            LicenseState state = LicenseManager.ReadLicenseState();
            bool licensed = !state.mz && (state.mu == LicenseStatus.Trial || state.mu == LicenseStatus.PurchasedDateBound || state.mu == LicenseStatus.PurchasedUnlimited);
            if (!licensed && ShowDialog(new LicenseWindow(this)) != true) {
                this.Close();
                return;
            }
            ContactService.GetInstance().RefreshContactRefs(true);
            CalendarService.DTO.CompanyInfoDTO company = EmailSettingsService.GetCompanyInfo();
            if (company == null) {
                ShowDialog(new SetupWizardWindow(this));
            } else {
                this.ShowCompanyName(company.Name);
            }
            this.tabs.SelectedItem = this.OpenTab("Calendar", new MonthCalendarView());
            foreach (Report report in ReportService.GetReportList()) {
                PredefinedReport reportId = report.ReportId;
                string title = FieldResolver.ResolveField(report.Name);
                MenuItem item = AddMenu(this.reportsMenu, title);
                AddItem(item, "Print", () => {
                    if (!new ReportPrinter().PrintReport(ReportService.GetReportColumns(reportId), ReportService.GetReportData(reportId), title, DateTime.Today.ToShortDateString(), string.Empty)) {
                        MessageBox.Show(this, "The report could not be printed.", this.Title, MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                });
                AddItem(item, "Export to CSV", () => {
                    SaveFileDialog dialog = new SaveFileDialog { FileName = title, DefaultExt = ".csv", Filter = "CSV|*.csv" };
                    if (dialog.ShowDialog(this) == true && !new CsvExporter().ExportCsv(ReportService.GetReportColumns(reportId), ReportService.GetReportData(reportId), dialog.FileName)) {
                        MessageBox.Show(this, "The report could not be exported.", this.Title, MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                });
            }
        }

        private void AddTab(MenuItem menu, string title, Func<FrameworkElement> create) {
            AddItem(menu, title, () => this.tabs.SelectedItem = this.OpenTab(title, create()));
        }

        private ClosableTabItem OpenTab(string title, FrameworkElement content) {
            ClosableTabItem tab = new ClosableTabItem { Header = title, Content = content };
            this.tabs.Items.Add(tab);
            return tab;
        }

        /// <summary>
        /// Closes the tab whose close button was pressed; panels that hold subscriptions are
        /// disposed.
        /// </summary>
        private void OnCloseTab(object sender, ExecutedRoutedEventArgs e) {
            ClosableTabItem tab = e.Parameter as ClosableTabItem;
            if (tab != null) {
                this.tabs.Items.Remove(tab);
                DisposeContent(tab);
            }
        }

        private static void DisposeContent(ClosableTabItem tab) {
            IDisposable content = tab.Content as IDisposable;
            if (content != null) {
                content.Dispose();
            }
        }

        private static MenuItem AddMenu(ItemsControl parent, string header) {
            MenuItem item = new MenuItem { Header = header };
            parent.Items.Add(item);
            return item;
        }

        private static void AddItem(MenuItem menu, string header, Action action) {
            AddMenu(menu, header).Click += (sender, e) => action();
        }

        private static bool? ShowDialog(Window dialog) {
            dialog.ShowInTaskbar = false;
            return dialog.ShowDialog();
        }
    }
}
