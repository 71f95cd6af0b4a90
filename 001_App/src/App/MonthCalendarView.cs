/*
 * Displays a month calendar in two layouts chosen by AppSettings.GetDirty(): a full-size month
 * grid, or, when it is true, a small grid beside a scrolling timeline of appointments and tasks.
 * Day-cell borders register in dayCells as they load, and RefreshDayCells paints today's cell and
 * the half-open selection from selectionStart to selectionEnd. Month changes reload the month
 * cache and, in the split layout, widen the shared AppState.DataFilter and rebuild the timeline
 * with ShowWeek or ShowDayForAllUsers. The constructor subscribes to the main window's calendar
 * refresh and the shared day-view list, and Dispose removes both.
 */
#pragma warning disable 1591

namespace App {
    
    
    public sealed partial class MonthCalendarView : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector, System.IDisposable {
        
        /// <summary>
        /// Set true by every completed RefreshDayCells run and cleared when a selection is chosen
        /// explicitly. While it is true, the next OnDisplayDateChanged in the split layout moves
        /// the selection to today if the current month is shown, or else to the displayed date.
        /// </summary>
        private bool selectionResetPending;

        /// <summary>
        /// Borders of the calendar's day cells, added by OnDayCellLoaded as each one loads.
        /// OnToggleViewClick empties the list before swapping the day styles, so cells loaded under
        /// the new style are counted from zero; RefreshDayCells runs once the count reaches 42.
        /// </summary>
        private System.Collections.Generic.List<System.Windows.Controls.Border> dayCells = new System.Collections.Generic.List<System.Windows.Controls.Border>();

        /// <summary>
        /// Today's cell gets this 3-wide border with rounded corners. RefreshDayCells first resets
        /// every cell to cellBorderThickness and cellCornerRadius and then reapplies this pair to
        /// today's cell.
        /// </summary>
        private System.Windows.Thickness todayBorderThickness = new System.Windows.Thickness(3);

        /// <summary>
        /// Only the right and bottom edges are drawn, so two adjacent cells show a single line
        /// between them.
        /// </summary>
        private System.Windows.Thickness cellBorderThickness = new System.Windows.Thickness(0, 0, 0.6, 0.6);

        private System.Windows.CornerRadius todayCornerRadius = new System.Windows.CornerRadius(2);

        private System.Windows.CornerRadius cellCornerRadius = new System.Windows.CornerRadius(0);

        private System.Windows.Thickness thinBorderThickness = new System.Windows.Thickness(1);

        /// <summary>
        /// The selection is half-open: a cell is highlighted when selectionStart &lt;= date &lt;
        /// selectionEnd. A week selection puts the end 7 days after the start, and an all-users day
        /// selection puts it 1 day after. Leaving the split layout sets both to null.
        /// </summary>
        private System.Nullable<System.DateTime> selectionStart;

        private System.Nullable<System.DateTime> selectionEnd;

        /// <summary>
        /// Public, and recomputed by OnSizeChanged from the control's size. OnDayCellLoaded,
        /// ResizeDayCells and OnSizeChanged apply it to each cell. The 60 by 40 default holds until
        /// the first size change.
        /// </summary>
        public System.Windows.Size DayCellSize = new System.Windows.Size(60, 40);

        /// <summary>
        /// Day under the last right-click in the month-only layout, taken from a DateTime or a
        /// MonthViewSummary data context. The day context menu handlers read it and do nothing
        /// while it is null.
        /// </summary>
        private System.Nullable<System.DateTime> contextMenuDate;

        /// <summary>
        /// Time and user of the timeline slot found by HitTestSlot on the last right-click over the
        /// timeline. The timeline context menu uses them for new items, and CreateTask passes
        /// clickedSlotUserId on every path.
        /// </summary>
        private System.Nullable<System.DateTime> clickedSlotTime;

        private System.Nullable<long> clickedSlotUserId;

        /// <summary>
        /// When the split layout is active, the calendar gets the same day button style resource
        /// that OnToggleViewClick applies on entering that layout. The handlers for main-window
        /// calendar refreshes and day-view collection changes are attached here and stay attached
        /// until Dispose detaches them.
        /// </summary>
        public MonthCalendarView() {
            Log.Info(ResourceStrings.rd(2130873942));
            this.InitializeComponent();
            if (AppSettings.GetDirty()) {
                this.DayCalendar.CalendarDayButtonStyle = ((System.Windows.Style)(this.DayCalendar.FindResource(ResourceStrings.rd(2130873917))));
            }
            ((CurrentApp)(CurrentApp.GetMainWindow())).AddCalendarRefresh(new System.EventHandler<CalendarRefreshArgs>(this.OnCalendarRefresh));
            AppState.GetInstance().GetDayViewElements().CollectionChanged += this.OnDayViewItemsChanged;
            Log.Info(ResourceStrings.rd(2130873887));
        }

        /// <summary>
        /// Static, so it is initialised before any instance exists, even though the constructor
        /// above already logs through it.
        /// </summary>
        private static readonly log4net.ILog Log = log4net.LogManager.GetLogger(ResourceStrings.rd(2130874053));

        private void OnLoaded(object sender, System.Windows.RoutedEventArgs e) {
            // The all-users choice saved by OnMultiWeekClick is restored, and the shown month
            // gets its summaries.
            this.MultiWeekCheckBox.IsChecked = AppSettings.GetReadOnly();
            this.ReloadMonth();
            // Refreshes the user cache that ShowDayForAllUsers and the two-user check in
            // OnMultiWeekClick read.
            UserCache.GetInstance().Refresh(false);
        }

        /// <summary>
        /// Reached through the main window's calendar refresh registration. Only the month
        /// summaries are reloaded; the timeline is left as it is.
        /// </summary>
        private void OnCalendarRefresh(object sender, CalendarRefreshArgs e) {
            Log.Info(ResourceStrings.rd(2130874218));
            this.ReloadMonth();
            Log.Info(ResourceStrings.rd(2130874202));
        }

        /// <summary>
        /// Called when the view's tab is closed: the view lets go of the day-view list and the
        /// calendar refresh, so a closed view no longer handles them.
        /// </summary>
        public void Dispose() {
            AppState.GetInstance().GetDayViewElements().CollectionChanged -= this.OnDayViewItemsChanged;
            ((CurrentApp)(CurrentApp.GetMainWindow())).RemoveCalendarRefresh(new System.EventHandler<CalendarRefreshArgs>(this.OnCalendarRefresh));
        }

        /// <summary>
        /// Runs for each day-cell border as it loads: it records the border, sizes it to
        /// DayCellSize and marks today's cell. The 42nd cell, six rows of seven as in the divisions
        /// in OnSizeChanged, triggers RefreshDayCells, which repaints every cell. Exceptions are
        /// logged and not rethrown.
        /// </summary>
        private void OnDayCellLoaded(object sender, System.Windows.RoutedEventArgs e) {
            try {
                System.Windows.Controls.Border border = sender as System.Windows.Controls.Border;
                this.dayCells.Add(border);
                border.Height = this.DayCellSize.Height;
                border.Width = this.DayCellSize.Width;
                if (((border.DataContext != null) 
                            && (((System.DateTime)(border.DataContext)) == CurrentApp.today))) {
                    border.BorderBrush = ((System.Windows.Media.Brush)(((System.Windows.Media.SolidColorBrush)(this.FindResource(ResourceStrings.rd(2130874121))))));
                    border.BorderThickness = this.todayBorderThickness;
                    border.CornerRadius = this.todayCornerRadius;
                }
                if ((this.dayCells.Count == 42)) {
                    this.RefreshDayCells();
                }
            }
            catch (System.Exception ex) {
                Log.Error(ResourceStrings.rd(2130874345), ex);
            }
        }

        /// <summary>
        /// Applies the current DayCellSize to every registered cell; OnSizeChanged does the same
        /// inline after it recomputes the size.
        /// </summary>
        private void ResizeDayCells() {
            Log.Info(ResourceStrings.rd(2130874327));
            try {
                foreach (System.Windows.Controls.Border border in this.dayCells) {
                    border.Width = this.DayCellSize.Width;
                    border.Height = this.DayCellSize.Height;
                }
            }
            catch (System.Exception ex) {
                Log.Error(ex);
            }
            Log.Info(ResourceStrings.rd(2130874246));
        }

        /// <summary>
        /// Marks the mouse-down as handled, so elements further along the routed event do not
        /// process it as an unhandled click.
        /// </summary>
        private void OnSuppressMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            Log.Info(ResourceStrings.rd(2130873460));
            e.Handled = true;
            Log.Info(ResourceStrings.rd(2130873379));
        }

        /// <summary>
        /// Runs on a month change in the calendar, and also directly from OnToggleViewClick with
        /// null arguments, which are never read. The month summaries are always reloaded. The
        /// filter, selection and timeline steps run only in the split layout, and the cells are
        /// repainted last.
        /// </summary>
        private void OnDisplayDateChanged(object sender, System.Windows.Controls.CalendarDateChangedEventArgs e) {
            Log.Info(ResourceStrings.rd(2130873361));
            this.ReloadMonth();
            if (AppSettings.GetDirty()) {
                System.DateTime displayDate = this.DayCalendar.DisplayDate;
                // The shared filter covers the displayed month, from its first day up to the first
                // of the next month. It is stretched to selectionEnd when the selection runs past
                // it: if the selection ends on the 3rd of the following month, DateRangeEnd
                // becomes that 3rd.
                System.DateTime monthStart = new System.DateTime(displayDate.Year, displayDate.Month, 1);
                AppState.DataFilter.DateRangeStart = new System.Nullable<System.DateTime>(monthStart);
                AppState.DataFilter.DateRangeEnd = new System.Nullable<System.DateTime>(monthStart.AddMonths(1));
                System.Nullable<System.DateTime> rangeEnd = AppState.DataFilter.DateRangeEnd;
                if (((this.selectionEnd.HasValue && rangeEnd.HasValue) 
                            && (this.selectionEnd.Value > rangeEnd.Value))) {
                    AppState.DataFilter.DateRangeEnd = this.selectionEnd;
                }
                // Users at or below the normal user level get applyUserFilter set before the
                // refresh; for higher levels the flag is left unchanged here.
                if ((CurrentSession.GetCurrentUser().UserRole.Level <= CalendarService.Constants.NormalUserLevel)) {
                    AppState.DataFilter.applyUserFilter = true;
                }
                AppState.GetInstance().Refresh(true);
                // A pending reset moves the selection to a fresh week starting today when the
                // displayed month is the current one. The second check handles the case the first
                // leaves pending by starting at the calendar's DisplayDate, so after both checks
                // the flag is always false.
                if (this.selectionResetPending) {
                    System.DateTime shownDate = this.DayCalendar.DisplayDate;
                    if (((shownDate.Year == System.DateTime.Today.Year) 
                                && (shownDate.Month == System.DateTime.Today.Month))) {
                        this.selectionStart = new System.Nullable<System.DateTime>(System.DateTime.Today);
                        this.selectionEnd = new System.Nullable<System.DateTime>(this.selectionStart.Value.AddDays(7));
                        this.selectionResetPending = false;
                    }
                }
                if (this.selectionResetPending) {
                    this.selectionStart = new System.Nullable<System.DateTime>(this.DayCalendar.DisplayDate);
                    this.selectionEnd = new System.Nullable<System.DateTime>(this.selectionStart.Value.AddDays(7));
                    this.selectionResetPending = false;
                }
                // selectionStart must hold a value by this point; a selection made explicitly,
                // with the flag cleared, keeps its start. A checked MultiWeekCheckBox narrows the
                // end to one day and shows every user; otherwise the week from selectionStart is
                // shown with the end left as it was.
                System.Nullable<bool> allUsers = this.MultiWeekCheckBox.IsChecked;
                if ((allUsers.GetValueOrDefault() && allUsers.HasValue)) {
                    this.selectionEnd = new System.Nullable<System.DateTime>(this.selectionStart.Value.AddDays(1));
                    this.ShowDayForAllUsers(this.selectionStart.Value);
                } else {
                    this.ShowWeek(this.selectionStart.Value);
                }
            }
            // Repaints the cells and, by doing so, sets selectionResetPending again.
            this.RefreshDayCells();
            Log.Info(ResourceStrings.rd(2130873545));
        }

        /// <summary>
        /// Makes two passes over dayCells. The first gives every cell the plain border, brush,
        /// corner and background. The second marks today's cell again and, in the split layout,
        /// highlights the cells in the half-open range: with selectionStart on the 10th and
        /// selectionEnd on the 17th, the 10th through the 16th are highlighted. If an exception is
        /// logged, the flag set at the end is left as it was.
        /// </summary>
        private void RefreshDayCells() {
            Log.Info(ResourceStrings.rd(2130873472));
            try {
                foreach (System.Windows.Controls.Border border in this.dayCells) {
                    border.BorderThickness = this.cellBorderThickness;
                    border.BorderBrush = ((System.Windows.Media.Brush)(((System.Windows.Media.SolidColorBrush)(this.FindResource(ResourceStrings.rd(2130887761))))));
                    border.CornerRadius = this.cellCornerRadius;
                    border.Background = ((System.Windows.Media.Brush)(((System.Windows.Media.SolidColorBrush)(this.FindResource(ResourceStrings.rd(2130873709))))));
                }
                foreach (System.Windows.Controls.Border border1 in this.dayCells) {
                    if ((((System.DateTime)(border1.DataContext)) == CurrentApp.today)) {
                        border1.BorderBrush = ((System.Windows.Media.Brush)(((System.Windows.Media.SolidColorBrush)(this.FindResource(ResourceStrings.rd(2130874121))))));
                        border1.BorderThickness = this.todayBorderThickness;
                        border1.CornerRadius = this.todayCornerRadius;
                    }
                    if ((AppSettings.GetDirty() 
                                && this.selectionStart.HasValue)) {
                        System.DateTime cellDate = ((System.DateTime)(border1.DataContext));
                        System.Nullable<System.DateTime> start = this.selectionStart;
                        if ((start.HasValue 
                                    && (cellDate >= start.GetValueOrDefault()))) {
                            System.Nullable<System.DateTime> end = this.selectionEnd;
                            if (((end.HasValue && (cellDate < end.GetValueOrDefault())) 
                                        && AppSettings.GetDirty())) {
                                border1.Background = ((System.Windows.Media.Brush)(((System.Windows.Media.SolidColorBrush)(this.FindResource(ResourceStrings.rd(2130873670))))));
                            }
                        }
                    }
                }
                this.selectionResetPending = true;
            }
            catch (System.Exception ex) {
                Log.Error(ex);
            }
            Log.Info(ResourceStrings.rd(2130873633));
        }

        /// <summary>
        /// Lays out both modes from the control's own Width and Height, not from the event
        /// arguments, which is why OnToggleViewClick can call it with nulls.
        /// </summary>
        private void OnSizeChanged(object sender, System.Windows.SizeChangedEventArgs e) {
            Log.Info(ResourceStrings.rd(2130873613));
            // Month-only layout: the timeline and side panel collapse to zero size and the
            // calendar takes the whole control. A 700 by 470 control gives cells of 700/7 = 100 by
            // (470-50)/6 = 70. The main window's day-button font is set to 22.
            if ((AppSettings.GetDirty() == false)) {
                this.TimelineScrollViewer.Width = 0;
                this.SidePanelGrid.Width = 0;
                this.SidePanelGrid.Height = 0;
                this.DayCalendar.Width = this.Width;
                this.DayCalendar.Height = this.Height;
                this.DayCellSize = new System.Windows.Size((this.Width / 7), ((this.Height - 50) / 6));
                ((CurrentApp)(CurrentApp.GetMainWindow())).dayBtnFontSize = 22;
                ((CurrentApp)(CurrentApp.GetMainWindow())).ApplyDayButtonFontSize();
            } else {
                // Split layout: the calendar is a square one fifth of the width, the timeline
                // takes the rest, and the side panel fills the space below the calendar. For a
                // control 1000 wide the calendar is 200 by 200, and cells are 200/7 ≈ 28.6 by
                // (200-55)/6 ≈ 24.2.
                this.DayCalendar.Width = (this.Width * 0.2);
                this.DayCalendar.Height = this.DayCalendar.Width;
                this.TimelineScrollViewer.Width = (this.Width - this.DayCalendar.Width);
                this.TimelineScrollViewer.Height = (this.Height - 53);
                // The appointment list is three times the timeline height and the timeline width
                // less 16, but never under 1440 high or 875 wide. A timeline 400 high and 800 wide
                // gives 1440, since 1200 is smaller, and 875, since 784 is smaller.
                this.AppointmentList.Height = (((this.TimelineScrollViewer.Height * 3) >= 1440) ? (this.TimelineScrollViewer.Height * 3) : 1440);
                this.AppointmentList.Width = (((this.TimelineScrollViewer.Width - 16) >= 875) ? (this.TimelineScrollViewer.Width - 16) : 875);
                this.SidePanelGrid.Width = this.DayCalendar.Width;
                this.SidePanelGrid.Height = (this.Height - this.DayCalendar.Height);
                this.DayCellSize = new System.Windows.Size((this.DayCalendar.Width / 7), ((this.DayCalendar.Height - 55) / 6));
                ((CurrentApp)(CurrentApp.GetMainWindow())).dayBtnFontSize = 12;
                ((CurrentApp)(CurrentApp.GetMainWindow())).ApplyDayButtonFontSize();
            }
            // Cells keep their old size until this loop applies the new DayCellSize.
            foreach (System.Windows.Controls.Border border in this.dayCells) {
                border.Width = this.DayCellSize.Width;
                border.Height = this.DayCellSize.Height;
            }
            Log.Info(ResourceStrings.rd(2130873851));
        }

        /// <summary>
        /// Flips AppSettings' layout flag and rebuilds the view for the new mode. OnSizeChanged
        /// runs first because it sets the widths that ShowWeek and ShowDayForAllUsers divide among
        /// columns. OnDayCellMouseDown also calls this with nulls on a double-click.
        /// </summary>
        private void OnToggleViewClick(object sender, System.Windows.RoutedEventArgs e) {
            Log.Info(ResourceStrings.rd(2130873768));
            if ((e != null)) {
                e.Handled = true;
            }
            AppSettings.SetDirty(!AppSettings.GetDirty());
            this.OnSizeChanged(null, null);
            if (AppSettings.GetDirty()) {
                // Entering the split layout with no selection starts it at today and clears the
                // pending flag, so OnDisplayDateChanged keeps that start instead of resetting it.
                if (!this.selectionStart.HasValue) {
                    this.selectionStart = new System.Nullable<System.DateTime>(System.DateTime.Today);
                    this.selectionResetPending = false;
                }
                this.OnDisplayDateChanged(null, null);
                // The view is shown again after OnDisplayDateChanged, and this time the end is
                // always recomputed: one day for all users, or else seven days.
                System.Nullable<bool> allUsers = this.MultiWeekCheckBox.IsChecked;
                if ((allUsers.GetValueOrDefault() && allUsers.HasValue)) {
                    this.selectionEnd = new System.Nullable<System.DateTime>(this.selectionStart.Value.AddDays(1));
                    this.ShowDayForAllUsers(this.selectionStart.Value);
                } else {
                    this.selectionEnd = new System.Nullable<System.DateTime>(this.selectionStart.Value.AddDays(7));
                    this.ShowWeek(this.selectionStart.Value);
                }
                // The list is emptied before the styles change, so cells loaded under the new
                // style are counted from zero toward 42.
                this.dayCells.Clear();
                this.DayCalendar.CalendarDayButtonStyle = ((System.Windows.Style)(this.DayCalendar.FindResource(ResourceStrings.rd(2130873917))));
                this.DayCalendar.CalendarItemStyle = ((System.Windows.Style)(this.DayCalendar.FindResource(ResourceStrings.rd(2130873756))));
                // Fills the timeline from the current day-view items, because collection changes
                // that arrive in the month-only layout are skipped.
                this.OnDayViewItemsChanged(null, null);
                this.SummaryGrid.Width = (this.Width - this.DayCalendar.Width);
                this.DetailGrid.Width = (this.Width - this.DayCalendar.Width);
            } else {
                // Leaving the split layout drops the selection and arms the reset, so the next
                // entry into the split layout starts afresh.
                this.selectionStart = null;
                this.selectionEnd = null;
                this.selectionResetPending = true;
                this.dayCells.Clear();
                this.DayCalendar.CalendarDayButtonStyle = ((System.Windows.Style)(this.DayCalendar.FindResource(ResourceStrings.rd(2130870905))));
                this.DayCalendar.CalendarItemStyle = ((System.Windows.Style)(this.DayCalendar.FindResource(ResourceStrings.rd(2130870876))));
            }
            Log.Info(ResourceStrings.rd(2130870836));
        }

        /// <summary>
        /// Rebuilds the timeline's item list from AppState's day-view elements when that collection
        /// changes, and when OnToggleViewClick calls it directly; in the month-only layout it does
        /// nothing. The elements are the shared DTOs and are changed in place before they are
        /// added.
        /// </summary>
        private void OnDayViewItemsChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e) {
            Log.Info(ResourceStrings.rd(2130871015));
            if (AppSettings.GetDirty()) {
                this.AppointmentList.Items.Clear();
                System.Text.StringBuilder tooltip = new System.Text.StringBuilder();
                foreach (CalendarService.DTO.DayViewElementDTO element in AppState.GetInstance().GetDayViewElements()) {
                    tooltip.Clear();
                    // A task gets an end 15 minutes after its due start. Its tooltip is formatted
                    // from its title and start time, and the title is blanked only after the
                    // tooltip has used it.
                    if ((element.ElementType == CalendarService.DTO.DayViewElementType.Task)) {
                        element.DueDateEndTime = new System.Nullable<System.DateTime>(element.DueDateStartTime.AddMinutes(15));
                        tooltip.AppendFormat(LocalizedStrings.GetText2130850532(), element.Title, ResourceStrings.rd(2130870949), element.DueDateStartTime.ToString(ResourceStrings.rd(2130860413)));
                        element.Title = string.Empty;
                    } else {
                        // Other elements must have DueDateEndTime set, since its Value is read for
                        // the tooltip. Their background colour comes from their category's colour.
                        tooltip.AppendFormat(LocalizedStrings.GetText2130850398(), element.Title, ResourceStrings.rd(2130870949), element.DueDateStartTime.ToString(ResourceStrings.rd(2130860413)), ResourceStrings.rd(2130870949), element.DueDateEndTime.Value.ToString(ResourceStrings.rd(2130860413)));
                        element.AppointmentBkColour = AppointmentService.GetCategoryColour(element.AppointmentCategory.AppointmentCategoryId);
                    }
                    element.Tooltip = tooltip.ToString();
                    this.AppointmentList.Items.Add(element);
                }
                // The timeline panel is looked up by name inside the list's template. It is null
                // until the template is applied, and then the layout refresh is skipped.
                TimelinePanel panel = this.AppointmentList.Template.FindName(ResourceStrings.rd(2130870957), this.AppointmentList) as TimelinePanel;
                if ((panel != null)) {
                    panel.RefreshLayout();
                }
            }
            Log.Info(ResourceStrings.rd(2130870921));
        }

        /// <summary>
        /// Shows the seven days from firstDay for the current user. The header label is always
        /// updated; the period columns, header grid, scroll bar and scroll position are rebuilt
        /// only in the split layout.
        /// </summary>
        private void ShowWeek(System.DateTime firstDay) {
            Log.Info(ResourceStrings.rd(2130871110));
            // If the selection runs past the shared filter's end, the filter is stretched to the
            // selection end and AppState is reloaded before the columns are built.
            System.Nullable<System.DateTime> rangeEnd = AppState.DataFilter.DateRangeEnd;
            if (((this.selectionEnd.HasValue && rangeEnd.HasValue) 
                        && (this.selectionEnd.Value > rangeEnd.Value))) {
                AppState.DataFilter.DateRangeEnd = this.selectionEnd;
                AppState.GetInstance().Refresh(true);
            }
            this.HeaderLabel.Content = (LocalizedStrings.GetText2130850366() + CurrentSession.GetCurrentUser().LastName + ResourceStrings.rd(2130899136) + CurrentSession.GetCurrentUser().FirstName);
            if (AppSettings.GetDirty()) {
                // Each period starts at midnight of its day and lasts 24 hours, so a firstDay that
                // carries a time of day still gives whole days.
                System.DateTime weekStart = new System.DateTime(firstDay.Year, firstDay.Month, firstDay.Day, 0, 0, 0);
                this.PeriodSource.ClearPeriods();
                for (int day = 0; day < 7; day++) {
                    BusinessCalendarApp.UIControls.AppointmentViewPeriod period = new BusinessCalendarApp.UIControls.AppointmentViewPeriod();
                    period.UserId = CurrentSession.GetCurrentUser().Id;
                    period.Begin = weekStart.AddDays(day);
                    period.End = period.Begin.AddHours(24);
                    period.Header = period.Begin.ToString(ResourceStrings.rd(2130871092));
                    this.PeriodSource.AddPeriod(period);
                }
                TimelinePanel panel = this.AppointmentList.Template.FindName(ResourceStrings.rd(2130870957), this.AppointmentList) as TimelinePanel;
                if ((panel != null)) {
                    panel.RefreshLayout();
                }
                // Each day gets an equal share of the list width, so an 875-wide list gives 125
                // per day. Unlike ShowDayForAllUsers, no clamping is applied.
                double columnWidth = (this.AppointmentList.Width / this.PeriodSource.GetPeriods().Count);
                this.ColumnHeaderGrid.ColumnDefinitions.Clear();
                this.ColumnHeaderGrid.Children.Clear();
                // Column 0 is a fixed 20-pixel spacer, and period i goes into column i + 1, which
                // holds a bold header and a white date line.
                System.Windows.Controls.ColumnDefinition timeColumn = new System.Windows.Controls.ColumnDefinition();
                timeColumn.Width = new System.Windows.GridLength(20, System.Windows.GridUnitType.Pixel);
                this.ColumnHeaderGrid.ColumnDefinitions.Add(timeColumn);
                for (int i = 0; i < this.PeriodSource.GetPeriods().Count; i++) {
                    System.Windows.Controls.ColumnDefinition column = new System.Windows.Controls.ColumnDefinition();
                    column.Width = new System.Windows.GridLength(columnWidth, System.Windows.GridUnitType.Pixel);
                    this.ColumnHeaderGrid.ColumnDefinitions.Add(column);
                }
                for (int i = 0; i < this.PeriodSource.GetPeriods().Count; i++) {
                    System.Windows.Controls.TextBlock headerText = new System.Windows.Controls.TextBlock();
                    headerText.Foreground = System.Windows.Media.Brushes.Black;
                    headerText.FontWeight = System.Windows.FontWeights.Bold;
                    headerText.Text = this.PeriodSource.GetPeriods()[i].Header.ToString();
                    headerText.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    headerText.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    System.Windows.Controls.Grid.SetColumn(headerText, (i + 1));
                    this.ColumnHeaderGrid.Children.Add(headerText);
                    System.Windows.Controls.TextBlock dateText = new System.Windows.Controls.TextBlock();
                    dateText.Foreground = System.Windows.Media.Brushes.White;
                    dateText.Text = this.PeriodSource.GetPeriods()[i].Begin.ToString(ResourceStrings.rd(2130871102));
                    dateText.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    dateText.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    System.Windows.Controls.Grid.SetColumn(dateText, (i + 1));
                    this.ColumnHeaderGrid.Children.Add(dateText);
                }
                // The horizontal scroll bar is shown only when the columns fill or exceed the
                // viewer: 7 × 125 = 875 against an 800-wide viewer shows it.
                if (((columnWidth * this.PeriodSource.GetPeriods().Count) < this.TimelineScrollViewer.Width)) {
                    this.TimelineScrollViewer.HorizontalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Disabled;
                } else {
                    this.TimelineScrollViewer.HorizontalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Visible;
                }
                // Scrolls to the current hour if it falls within opening hours, else to 9:00; with no
                // timeline panel yet (the list's template not applied) there is nothing to scroll.
                System.TimeSpan currentHour = new System.TimeSpan(System.DateTime.Now.Hour, 0, 0);
                if ((panel != null)) {
                    if (((currentHour >= AppSettings.OpeningTime) 
                                && (currentHour <= AppSettings.ClosingTime))) {
                        this.TimelineScrollViewer.ScrollToVerticalOffset(panel.TimeToOffset(currentHour));
                    } else {
                        this.TimelineScrollViewer.ScrollToVerticalOffset(panel.TimeToOffset(new System.TimeSpan(9, 0, 0)));
                    }
                }
            }
            Log.Info(ResourceStrings.rd(2130871047));
        }

        /// <summary>
        /// In the split layout any button on a day cell selects from that day: one day for all
        /// users when MultiWeekCheckBox is checked, or else a week. In the month-only layout a
        /// right-click records the day for the context menu, and a double-click selects the week
        /// and switches to the split layout. The event is always marked handled.
        /// </summary>
        private void OnDayCellMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            Log.Info(ResourceStrings.rd(2130871284));
            if (AppSettings.GetDirty()) {
                System.Windows.Controls.Border cell = sender as System.Windows.Controls.Border;
                this.selectionStart = new System.Nullable<System.DateTime>(((System.DateTime)(cell.DataContext)));
                System.Nullable<bool> allUsers = this.MultiWeekCheckBox.IsChecked;
                if ((allUsers.GetValueOrDefault() && allUsers.HasValue)) {
                    this.selectionEnd = new System.Nullable<System.DateTime>(this.selectionStart.Value.AddDays(1));
                    this.ShowDayForAllUsers(this.selectionStart.Value);
                    this.selectionResetPending = false;
                } else {
                    this.selectionResetPending = false;
                    this.selectionEnd = new System.Nullable<System.DateTime>(this.selectionStart.Value.AddDays(7));
                    this.ShowWeek(this.selectionStart.Value);
                }
                // Cells are repainted only when the clicked day lies in the displayed month.
                // Otherwise RefreshDayCells does not run, and the pending flag stays cleared.
                if ((this.DayCalendar.DisplayDate.Month == this.selectionStart.Value.Month)) {
                    this.RefreshDayCells();
                }
            } else if ((e.ChangedButton == System.Windows.Input.MouseButton.Right)) {
                System.Windows.FrameworkElement source = e.OriginalSource as System.Windows.FrameworkElement;
                // The hit element's DataContext supplies the date: a DateTime directly, or a
                // MonthViewSummary's DueDateTimeValue. Any other type leaves contextMenuDate
                // unchanged.
                if ((source.DataContext.GetType() == typeof(System.DateTime))) {
                    this.contextMenuDate = ((System.Nullable<System.DateTime>)(source.DataContext));
                } else if ((source.DataContext.GetType() == typeof(CalendarService.DTO.MonthViewSummary))) {
                    this.contextMenuDate = new System.Nullable<System.DateTime>(((CalendarService.DTO.MonthViewSummary)(source.DataContext)).DueDateTimeValue);
                }
            } else if (((e.ClickCount == 2) 
                        && (AppSettings.GetDirty() == false))) {
                System.Windows.Controls.Border cell = sender as System.Windows.Controls.Border;
                this.selectionStart = new System.Nullable<System.DateTime>(((System.DateTime)(cell.DataContext)));
                this.selectionEnd = new System.Nullable<System.DateTime>(this.selectionStart.Value.AddDays(7));
                // The flag is cleared so that OnDisplayDateChanged, which runs during the switch,
                // keeps the clicked day instead of resetting to today.
                this.selectionResetPending = false;
                this.OnToggleViewClick(null, null);
            }
            e.Handled = true;
            Log.Info(ResourceStrings.rd(2130871206));
        }

        /// <summary>
        /// Clears the month cache and fills it again for the displayed month, from the first of
        /// that month to the first of the next. Both bounds are built in local time and converted
        /// to UTC. December rolls over to January 1 of the following year, because Month + 1 would
        /// be 13.
        /// </summary>
        private void ReloadMonth() {
            Log.Info(ResourceStrings.rd(2130870322));
            MonthViewCache.GetInstance().Clear2();
            System.DateTime displayDate = this.DayCalendar.DisplayDate;
            System.DateTime monthStart = new System.DateTime(displayDate.Year, this.DayCalendar.DisplayDate.Month, 1, 0, 0, 0).ToUniversalTime();
            System.DateTime monthEnd;
            if ((12 == this.DayCalendar.DisplayDate.Month)) {
                monthEnd = new System.DateTime((this.DayCalendar.DisplayDate.Year + 1), 1, 1, 0, 0, 0).ToUniversalTime();
            } else {
                monthEnd = new System.DateTime(this.DayCalendar.DisplayDate.Year, (this.DayCalendar.DisplayDate.Month + 1), 1, 0, 0, 0).ToUniversalTime();
            }
            MonthViewCache.GetInstance().Refresh(monthStart, monthEnd, true);
            Log.Info(ResourceStrings.rd(2130870298));
        }

        /// <summary>
        /// Double-clicking an item opens its detail window. The border's Tag holds the kind and id
        /// separated by ';'. The kind is compared with two resource strings to choose an
        /// appointment or a task, and the second part is parsed as a long id. Any other kind opens
        /// nothing, and both windows are modal.
        /// </summary>
        private void OnItemMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            Log.Info(ResourceStrings.rd(2130870465));
            e.Handled = true;
            if ((e.ClickCount == 2)) {
                string tag = ((string)(((System.Windows.Controls.Border)(sender)).Tag));
                string[] parts = tag.Split(new char[] { ';' });
                long id = long.Parse(parts[1]);
                string kind = parts[0];
                if ((kind == ResourceStrings.rd(2130870447))) {
                    AppointmentDetailWindow appointmentWindow = new AppointmentDetailWindow(CurrentApp.GetMainWindow(), AppointmentService.GetAppointmentDetail(id), default(System.Nullable<System.DateTime>));
                    appointmentWindow.ShowInTaskbar = false;
                    appointmentWindow.ShowDialog();
                } else if ((kind == ResourceStrings.rd(2130870401))) {
                    TaskDetailWindow taskWindow = new TaskDetailWindow(CurrentApp.GetMainWindow(), TaskService.GetTasksById(id), default(System.Nullable<System.DateTime>), default(System.Nullable<long>));
                    taskWindow.ShowInTaskbar = false;
                    taskWindow.ShowDialog();
                }
            }
            Log.Info(ResourceStrings.rd(2130870412));
        }

        private void OnTimelineDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            Log.Info(ResourceStrings.rd(2130870649));
            if ((e.ChangedButton == System.Windows.Input.MouseButton.Left)) {
                e.Handled = true;
                // Walks up the visual tree to the nearest Control. The exact type comparison means
                // that only a plain ListView or ScrollViewer continues; any other control reached
                // first, such as a ListViewItem, ends the handler without creating an appointment.
                System.Windows.DependencyObject element = ((System.Windows.DependencyObject)(e.OriginalSource));
                while (((element != null) 
                            && !(element is System.Windows.Controls.Control))) {
                    element = System.Windows.Media.VisualTreeHelper.GetParent(element);
                }
                if (((element.GetType() == typeof(System.Windows.Controls.ListView)) 
                            || (element.GetType() == typeof(System.Windows.Controls.ScrollViewer)))) {
                    System.Nullable<long> userId;
                    TimelinePanel panel = this.AppointmentList.Template.FindName(ResourceStrings.rd(2130870957), this.AppointmentList) as TimelinePanel;
                    // HitTestSlot maps the position to a slot time and a user. Only the time is
                    // used here, and a null time means no slot was hit.
                    System.Nullable<System.DateTime> slot = panel.HitTestSlot(e.GetPosition(panel), out userId);
                    if (slot.HasValue) {
                        this.CreateAppointment(slot);
                    }
                }
            }
            Log.Info(ResourceStrings.rd(2130870570));
        }

        /// <summary>
        /// Uses the slot recorded by OnTimelineRightButtonDown; a null slot is passed on as a null
        /// due time.
        /// </summary>
        private void OnNewTaskMenuClick(object sender, System.Windows.RoutedEventArgs e) {
            Log.Info(ResourceStrings.rd(2130870554));
            this.CreateTask(this.clickedSlotTime);
            Log.Info(ResourceStrings.rd(2130870723));
        }

        private void OnNewAppointmentMenuClick(object sender, System.Windows.RoutedEventArgs e) {
            Log.Info(ResourceStrings.rd(2130870699));
            this.CreateAppointment(this.clickedSlotTime);
            Log.Info(ResourceStrings.rd(2130870683));
        }

        /// <summary>
        /// Opens a modal appointment window for a new DTO with Id set to -1 and the given start,
        /// which may be null.
        /// </summary>
        private void CreateAppointment(System.Nullable<System.DateTime> start) {
            Log.Info(ResourceStrings.rd(2130871882));
            CalendarService.DTO.AppointmentDetailDTO appointment = new CalendarService.DTO.AppointmentDetailDTO();
            appointment.Id = -1;
            AppointmentDetailWindow appointmentWindow = new AppointmentDetailWindow(CurrentApp.GetMainWindow(), appointment, start);
            appointmentWindow.ShowInTaskbar = false;
            appointmentWindow.ShowDialog();
            Log.Info(ResourceStrings.rd(2130871859));
        }

        /// <summary>
        /// A due time that is not null is moved 15 minutes later before the window opens. The user
        /// id is whatever the last timeline right-click recorded, including when the call comes
        /// from the month context menu.
        /// </summary>
        private void CreateTask(System.Nullable<System.DateTime> due) {
            Log.Info(ResourceStrings.rd(2130871835));
            CalendarService.DTO.TaskDetailDTO task = new CalendarService.DTO.TaskDetailDTO();
            task.Id = -1;
            if (due.HasValue) {
                due = new System.Nullable<System.DateTime>(due.Value.AddMinutes(15));
            }
            TaskDetailWindow taskWindow = new TaskDetailWindow(CurrentApp.GetMainWindow(), task, due, this.clickedSlotUserId);
            taskWindow.ShowInTaskbar = false;
            taskWindow.ShowDialog();
            Log.Info(ResourceStrings.rd(2130872061));
        }

        /// <summary>
        /// Records the slot under the right-click, and the out parameter writes the user id
        /// straight into clickedSlotUserId, before a context menu entry reads them.
        /// </summary>
        private void OnTimelineRightButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e) {
            Log.Info(ResourceStrings.rd(2130872030));
            TimelinePanel panel = this.AppointmentList.Template.FindName(ResourceStrings.rd(2130870957), this.AppointmentList) as TimelinePanel;
            this.clickedSlotTime = panel.HitTestSlot(e.GetPosition(panel), out this.clickedSlotUserId);
            Log.Info(ResourceStrings.rd(2130871958));
        }

        /// <summary>
        /// Runs when MultiWeekCheckBox is clicked and when OnTodayClick calls it. The box's state
        /// is stored with AppSettings.SetReadOnly so that OnLoaded can restore it, and the cells
        /// are then repainted for the new range.
        /// </summary>
        private void OnMultiWeekClick(object sender, System.Windows.RoutedEventArgs e) {
            Log.Info(ResourceStrings.rd(2130872141));
            System.Nullable<bool> allUsers = this.MultiWeekCheckBox.IsChecked;
            // The all-users day view needs at least two users; otherwise the week view for the
            // current user is shown even when the box is checked. Either starts from today when
            // nothing is selected yet.
            if (!this.selectionStart.HasValue) {
                this.selectionStart = new System.Nullable<System.DateTime>(CurrentApp.today);
            }
            if (((allUsers.GetValueOrDefault() && allUsers.HasValue) 
                        && (UserCache.GetInstance().GetUsers().Count >= 2))) {
                this.selectionEnd = new System.Nullable<System.DateTime>(this.selectionStart.Value.AddDays(1));
                this.ShowDayForAllUsers(this.selectionStart.Value);
            } else {
                this.selectionEnd = new System.Nullable<System.DateTime>(this.selectionStart.Value.AddDays(7));
                this.ShowWeek(this.selectionStart.Value);
            }
            // IsChecked.Value requires the box to be checked or unchecked; the indeterminate state
            // would leave it null.
            AppSettings.SetReadOnly(this.MultiWeekCheckBox.IsChecked.Value);
            this.RefreshDayCells();
            Log.Info(ResourceStrings.rd(2130872126));
        }

        /// <summary>
        /// Shows today's month; in the detailed view today is selected and its week, or with "All
        /// users" its day for everyone, is shown as OnMultiWeekClick does.
        /// </summary>
        private void OnTodayClick(object sender, System.Windows.RoutedEventArgs e) {
            this.DayCalendar.DisplayDate = CurrentApp.today;
            if (AppSettings.GetDirty()) {
                this.selectionStart = new System.Nullable<System.DateTime>(CurrentApp.today);
                this.OnMultiWeekClick(null, null);
            }
        }

        /// <summary>
        /// Shows one column per cached user, all covering the same 24 hours from midnight of day,
        /// with each header made from the user's last and first name. As in ShowWeek, only the
        /// header label changes outside the split layout.
        /// </summary>
        private void ShowDayForAllUsers(System.DateTime day) {
            Log.Info(ResourceStrings.rd(2130872302));
            this.HeaderLabel.Content = (LocalizedStrings.GetText2130850427() + day.ToString(ResourceStrings.rd(2130872284)));
            if (AppSettings.GetDirty()) {
                System.DateTime dayStart = new System.DateTime(day.Year, day.Month, day.Day, 0, 0, 0);
                this.PeriodSource.ClearPeriods();
                foreach (CalendarService.DTO.UserDTO user in UserCache.GetInstance().GetUsers()) {
                    BusinessCalendarApp.UIControls.AppointmentViewPeriod period = new BusinessCalendarApp.UIControls.AppointmentViewPeriod();
                    period.UserId = user.Id;
                    period.Begin = dayStart;
                    period.End = period.Begin.AddHours(24);
                    period.Header = (user.LastName + ResourceStrings.rd(2130899136) + user.FirstName);
                    this.PeriodSource.AddPeriod(period);
                }
                TimelinePanel panel = this.AppointmentList.Template.FindName(ResourceStrings.rd(2130870957), this.AppointmentList) as TimelinePanel;
                if ((panel != null)) {
                    panel.RefreshLayout();
                }
                // The list width is shared among the users and clamped to MaxWidth and MinWidth:
                // an 875-wide list with five users gives 175, which is then held within those
                // bounds. With no users and a positive list width, the division gives positive
                // infinity, the clamp brings it down to MaxWidth, and no columns are added.
                double columnWidth = (this.AppointmentList.Width / this.PeriodSource.GetPeriods().Count);
                if ((columnWidth > AppSettings.MaxWidth)) {
                    columnWidth = AppSettings.MaxWidth;
                } else if ((columnWidth < AppSettings.MinWidth)) {
                    columnWidth = AppSettings.MinWidth;
                }
                this.ColumnHeaderGrid.ColumnDefinitions.Clear();
                this.ColumnHeaderGrid.Children.Clear();
                System.Windows.Controls.ColumnDefinition timeColumn = new System.Windows.Controls.ColumnDefinition();
                timeColumn.Width = new System.Windows.GridLength(20);
                this.ColumnHeaderGrid.ColumnDefinitions.Add(timeColumn);
                for (int i = 0; i < this.PeriodSource.GetPeriods().Count; i++) {
                    System.Windows.Controls.ColumnDefinition column = new System.Windows.Controls.ColumnDefinition();
                    column.Width = new System.Windows.GridLength(columnWidth);
                    this.ColumnHeaderGrid.ColumnDefinitions.Add(column);
                }
                for (int i = 0; i < this.PeriodSource.GetPeriods().Count; i++) {
                    System.Windows.Controls.TextBlock headerText = new System.Windows.Controls.TextBlock();
                    headerText.Foreground = System.Windows.Media.Brushes.Black;
                    headerText.FontWeight = System.Windows.FontWeights.Bold;
                    headerText.Text = this.PeriodSource.GetPeriods()[i].Header.ToString();
                    // Names longer than their column are cut off with an ellipsis. Unlike
                    // ShowWeek, no date line is added, because every column shows the same day.
                    headerText.TextTrimming = System.Windows.TextTrimming.CharacterEllipsis;
                    headerText.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    headerText.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    System.Windows.Controls.Grid.SetColumn(headerText, (i + 1));
                    this.ColumnHeaderGrid.Children.Add(headerText);
                }
                // The scroll bar test uses the clamped width, so a MinWidth floor can push the
                // columns past the viewer's width and make the bar visible.
                if (((columnWidth * this.PeriodSource.GetPeriods().Count) < this.TimelineScrollViewer.Width)) {
                    this.TimelineScrollViewer.HorizontalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Disabled;
                } else {
                    this.TimelineScrollViewer.HorizontalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Visible;
                }
                System.TimeSpan currentHour = new System.TimeSpan(System.DateTime.Now.Hour, 0, 0);
                if ((panel != null)) {
                    if (((currentHour >= AppSettings.OpeningTime) 
                                && (currentHour <= AppSettings.ClosingTime))) {
                        this.TimelineScrollViewer.ScrollToVerticalOffset(panel.TimeToOffset(currentHour));
                    } else {
                        this.TimelineScrollViewer.ScrollToVerticalOffset(panel.TimeToOffset(new System.TimeSpan(9, 0, 0)));
                    }
                }
            }
            Log.Info(ResourceStrings.rd(2130872239));
        }

        /// <summary>
        /// Keeps the column headers in line with the timeline by copying its horizontal offset to
        /// HeaderScrollViewer on every scroll change.
        /// </summary>
        private void OnTimelineScrollChanged(object sender, System.Windows.Controls.ScrollChangedEventArgs e) {
            Log.Info(ResourceStrings.rd(2130872220));
            this.HeaderScrollViewer.ScrollToHorizontalOffset(this.TimelineScrollViewer.HorizontalOffset);
            Log.Info(ResourceStrings.rd(2130871373));
        }

        /// <summary>
        /// Does nothing unless a right-click in the month-only layout has recorded a day.
        /// </summary>
        private void OnDayNewTaskClick(object sender, System.Windows.RoutedEventArgs e) {
            Log.Info(ResourceStrings.rd(2130871357));
            if (this.contextMenuDate.HasValue) {
                this.CreateTask(this.contextMenuDate);
            }
            Log.Info(ResourceStrings.rd(2130871532));
        }

        /// <summary>
        /// Like OnDayNewTaskClick, it acts only when contextMenuDate holds a day, and that day
        /// becomes the appointment's start.
        /// </summary>
        private void OnDayNewAppointmentClick(object sender, System.Windows.RoutedEventArgs e) {
            Log.Info(ResourceStrings.rd(2130871514));
            if (this.contextMenuDate.HasValue) {
                this.CreateAppointment(this.contextMenuDate);
            }
            Log.Info(ResourceStrings.rd(2130871440));
        }

        /// <summary>
        /// Opens the sync settings window modally, passing the main window cast to CurrentApp.
        /// </summary>
        private void OnSyncSettingsClick(object sender, System.Windows.RoutedEventArgs e) {
            Log.Info(ResourceStrings.rd(2130871621));
            GoogleSyncWindow syncWindow = new GoogleSyncWindow(CurrentApp.GetMainWindow() as CurrentApp);
            syncWindow.ShowInTaskbar = false;
            syncWindow.ShowDialog();
            Log.Info(ResourceStrings.rd(2130871606));
        }
    }
}

#pragma warning restore 1591
