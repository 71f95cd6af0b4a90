/*
 * Lays out one appointment column per period of the owning ListView's view, and draws shaded
 * off-hours bands and a quarter-hour grid into a Canvas from that ListView's template. Measuring
 * builds the columns and gridlines once, guarded by scheduleLabelsArePrepared, and generates item
 * containers once, guarded by itemcontainersgenerated; RefreshLayout clears only the first flag to
 * force a rebuild. Arranging then fixes a shared column width in cellsize. HitTestSlot later
 * reuses that width, with the same 24-hour vertical scale as TimeToOffset, to turn a point into a
 * period and a quarter-hour start time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Shapes;
using log4net;



namespace App
{
    public sealed class TimelinePanel : Panel
    {
        private static readonly ILog logger = LogManager.GetLogger(ResourceStrings.GetString(2130887808));

        /// <summary>
        /// Holds the AppointmentElement columns, one per period and in period order. It stays null
        /// until the first BuildTimeline, and until then VisualChildrenCount and GetVisualChild
        /// fall back to the base panel.
        /// </summary>
        private UIElementCollection visualChildren;
        /// <summary>
        /// Set at the end of BuildTimeline so that later measure passes skip the rebuild; only
        /// RefreshLayout resets it.
        /// </summary>
        private bool scheduleLabelsArePrepared;
        /// <summary>
        /// Containers made by GenerateContainers for the ListView's items; they are kept here and
        /// returned by GetGeneratedContainers rather than added to visualChildren.
        /// </summary>
        private List<System.Windows.UIElement> itemContainers;
        private bool itemcontainersgenerated;
        /// <summary>
        /// Column size from the last arrange pass that had periods. HitTestSlot divides by its
        /// width, so hit testing returns null until such an arrange has run.
        /// </summary>
        private Size cellsize;

        public TimelinePanel() 
        { 
        }

        public void RefreshLayout()
        {
            logger.Info(ResourceStrings.GetString(2130888036));
            // Clearing the flag first is what makes BuildTimeline recreate the columns and
            // gridlines instead of returning at once; item containers are left as they are.
            scheduleLabelsArePrepared = false;
            BuildTimeline();
            logger.Info(ResourceStrings.GetString(2130888036));
        }

        /// <summary>
        /// Both lookups expect the panel to sit in a ListView's template whose View is an
        /// AppointmentPeriodSource; otherwise the casts yield null.
        /// </summary>
        public AppointmentPeriodSource GetTimelineView() { return GetOwnerListView().View as AppointmentPeriodSource; }
        protected System.Windows.Controls.ListView GetOwnerListView() { return this.TemplatedParent as System.Windows.Controls.ListView; }

        internal List<System.Windows.UIElement> GetGeneratedContainers() { return itemContainers; }



        // arrange the appointment views as appropriate
        protected override Size ArrangeOverride(Size finalSize)
        {
            logger.Info(ResourceStrings.GetString(2130888003));
            int count = GetTimelineView().GetPeriods().Count;
            if (count == 0) return finalSize;

            // Columns share the list width less 20 units. For example, a 720-wide list with 7
            // periods gives (720 - 20) / 7 = 100 per column, which is then raised to MinWidth or
            // cut to MaxWidth if it falls outside that range.
            cellsize = new Size((this.GetOwnerListView().Width - 20) / count, finalSize.Height);
            if (cellsize.Width > AppSettings.MaxWidth)
            {
                cellsize.Width = AppSettings.MaxWidth;
            }
            else if (cellsize.Width < AppSettings.MinWidth)
            {
                cellsize.Width = AppSettings.MinWidth;
            }

            // Children are placed left to right with no gap, each at the full final height.
            double offsetX = 0;
            int nChildNum = visualChildren.Count;
            for (int i = 0; i < nChildNum; i++)
            {
                var result = visualChildren[i];
                
                result.Arrange(new Rect(new Point(offsetX, 0), cellsize));
                offsetX += cellsize.Width;
            }
            logger.Info(ResourceStrings.GetString(2130887978));
            return finalSize;
        }

        protected override Size MeasureOverride(Size constraint)
        {
            logger.Info(ResourceStrings.GetString(2130887952));

            // Both calls return early once their flags are set, so repeated measure passes reuse
            // the existing columns and containers.
            BuildTimeline();
            GenerateContainers(false);
            
            logger.Info(ResourceStrings.GetString(2130888183));
            return constraint;
        }

        protected override int VisualChildrenCount
        {
            get { return (visualChildren == null) ? base.VisualChildrenCount : visualChildren.Count; }
        }
        
        protected override Visual GetVisualChild(int index)
        {
            if (index < 0 || index >= VisualChildrenCount)
                throw new ArgumentOutOfRangeException(ResourceStrings.GetString(2130888157), index, ResourceStrings.GetString(2130888616));
            return (visualChildren == null) ? base.GetVisualChild(index) : visualChildren[index];
        }

        protected void BuildTimeline()
        {
            logger.Info(ResourceStrings.GetString(2130888577));
            // Returns at once after a completed build; RefreshLayout clears the flag to allow
            // another.
            if (scheduleLabelsArePrepared) return;

            // The collection is created once with this panel as its parent and is cleared on
            // rebuilds, so old columns are dropped before new ones are added.
            if (visualChildren == null)
            {
                visualChildren = base.CreateUIElementCollection(this);
            }
            else
            {
                visualChildren.Clear();
            }
            // Each column gets its period, the view as layout provider and the owning ListView.
            // Columns are added in period order, so a column's index matches the period index
            // HitTestSlot uses.
            foreach (BusinessCalendarApp.UIControls.AppointmentViewPeriod businessday in GetTimelineView().GetPeriods())
            {
                var dayandeventdsiplay = new AppointmentElement();
                dayandeventdsiplay.SetViewPeriod(businessday);
                dayandeventdsiplay.SetLayoutProvider(this.GetTimelineView());
                dayandeventdsiplay.SetAppointmentList(this.GetOwnerListView());
                var blah = dayandeventdsiplay;
                visualChildren.Add(blah);
                blah.InvalidateVisual();
            }
            if (GetTimelineView().GetPeriods().Count > 0)
            {
                // The ListView template must contain a Canvas under this name. It is emptied so
                // that a rebuild does not stack a second set of bands and lines.
                var lines = GetOwnerListView().Template.FindName(ResourceStrings.GetString(2130888104), GetOwnerListView()) as Canvas;
                lines.Children.Clear();

                var earlycutoverStarttimespn = new TimeSpan(0, 0, 0);
                var starttimespn = AppSettings.OpeningTime;
                var endtimespn = AppSettings.ClosingTime;
                var lateoverendtimespn = new TimeSpan(24, 0, 0);

                // These offsets scale against a full 24-hour day. With a list height of 960, an
                // 08:00 opening maps to 320 and an 18:00 closing to 720, so the early band runs
                // from 0 to 320 and the late band from 720 to 960.
                double starttimeY = this.TimeToOffset(earlycutoverStarttimespn);
                double starttimeMainY = this.TimeToOffset(starttimespn);
                double endtimeMainY = this.TimeToOffset(endtimespn);
                double endtimeY = this.TimeToOffset(lateoverendtimespn);

                //Border for timespan before working hours
                var earlycutoverBorder = new Border();
                earlycutoverBorder.Width = GetOwnerListView().Width - 20;
                earlycutoverBorder.Height = starttimeMainY - starttimeY;
                earlycutoverBorder.Background = (SolidColorBrush)FindResource(ResourceStrings.GetString(2130888125));
                earlycutoverBorder.ToolTip = LocalizedStrings.GetText2130846699();
                lines.Children.Add(earlycutoverBorder);
                Canvas.SetTop(earlycutoverBorder, starttimeY);
                // Both bands start 20 units in from the left, matching the 20 taken off their
                // width.
                Canvas.SetLeft(earlycutoverBorder, 20.0);

                //Border for timespan after working hours
                var latecutoverBorder = new Border();
                latecutoverBorder.Width = GetOwnerListView().Width - 20;
                latecutoverBorder.Height = endtimeY - endtimeMainY;
                latecutoverBorder.Background = (SolidColorBrush)FindResource(ResourceStrings.GetString(2130888125));
                latecutoverBorder.ToolTip = LocalizedStrings.GetText2130846699();
                lines.Children.Add(latecutoverBorder);
                Canvas.SetTop(latecutoverBorder, endtimeMainY);
                Canvas.SetLeft(latecutoverBorder, 20.0);

                Panel.SetZIndex(earlycutoverBorder, 0);
                Panel.SetZIndex(latecutoverBorder, 0);

                // Unlike the bands, gridlines are scaled against the first period's own length,
                // from its Begin to its End.
                double totaltimeticks = this.GetTimelineView().GetPeriods()[0].End.Ticks - this.GetTimelineView().GetPeriods()[0].Begin.Ticks;
                var time = this.GetTimelineView().GetPeriods()[0].Begin;
                var interval = new TimeSpan(0, 15, 0);

                // The first line falls one interval after Begin, and the inclusive loop test lets
                // the last line fall on End itself.
                time = time.Add(interval);
                var thickness = new Thickness(0.0);
                var labelBrush = (SolidColorBrush)FindResource(ResourceStrings.GetString(2130901603));
                while (time <= this.GetTimelineView().GetPeriods()[0].End)
                {
                    var labelh1 = new Point();
                    labelh1.X = 0;
                    // Y is the elapsed fraction of the period times the list height. For a 00:00
                    // to 24:00 period and a height of 960, 01:00 lands at 40 and 01:15 at 50.
                    labelh1.Y = ((time.Ticks - this.GetTimelineView().GetPeriods()[0].Begin.Ticks) / totaltimeticks) * GetOwnerListView().Height;
                    var line = new Line();
                    // Whole hours get a longer, heavier line and a time label, except an hour
                    // within one interval of End. So with End at midnight, 23:00 is labelled but
                    // the final line at 24:00 stays thin and unlabelled.
                    if (time.Minute == 0 && time.Add(interval) < this.GetTimelineView().GetPeriods()[0].End)
                    {
                        line.X1 = 18;
                        line.StrokeThickness = 0.3;

                        var lbl = new Label();
                        lbl.Foreground = Brushes.DarkGray;
                        lbl.Height = 24;
                        lbl.VerticalContentAlignment = VerticalAlignment.Center;
                        lbl.Content = time.ToString(ResourceStrings.GetString(2130901570));
                        lbl.FontSize = 12;
                        lbl.Margin = thickness;
                        Canvas.SetRight(lbl, 0);
                        // Shifting up by half of the 24-unit label height centres the text on its
                        // line.
                        Canvas.SetTop(lbl, labelh1.Y - 12);
                        lines.Children.Add(lbl);
                    }
                    else
                    {
                        line.X1 = 10;
                        line.StrokeThickness = 0.1;
                    }
                    line.X2 = GetOwnerListView().Width;
                    
                    line.Y1 = labelh1.Y;
                    line.Y2 = labelh1.Y;
                    line.Stroke = labelBrush;
                    line.SnapsToDevicePixels = true;
                    lines.Children.Add(line);
                    time = time.Add(interval);
                }
            }
            scheduleLabelsArePrepared = true;
            logger.Info(ResourceStrings.GetString(2130887721));
        }

        public void GenerateContainers(bool refreshcontainers)
        {
           logger.Info(ResourceStrings.GetString(2130901579));
            // Returns early once containers exist, unless a refresh is asked for; MeasureOverride
            // passes false.
            if (itemcontainersgenerated && !refreshcontainers) return;

            IItemContainerGenerator generator = ((IItemContainerGenerator)GetOwnerListView().ItemContainerGenerator).GetItemContainerGeneratorForPanel(this);
            // Existing containers are removed and the list is emptied, so each generation starts
            // from nothing.
            generator.RemoveAll();
            if(itemContainers == null)
            {
                itemContainers = new List<UIElement>();
            } else
            {
                itemContainers.Clear();
            }
            // Position (-1, 0) starts before the first item. GenerateNext then walks forward until
            // it yields null or a non-UIElement, and each container is prepared right after it is
            // made.
            using (generator.StartAt(new GeneratorPosition(-1, 0), GeneratorDirection.Forward))
            {
                UIElement container;
                while ((container = generator.GenerateNext() as UIElement) != null)
                {
                    itemContainers.Add(container);
                    generator.PrepareItemContainer(container);
                }
                itemcontainersgenerated = true;
            }
           logger.Info(ResourceStrings.GetString(2130901566));
        }

        public double TimeToOffset(TimeSpan h1)
        {
            var totaltime = new TimeSpan(24,0,0);
            // Maps a time of day linearly onto the list height over 24 hours; with a height of
            // 960, 06:30 gives 960 / 24 × 6.5 = 260.
            return (this.GetOwnerListView().Height / totaltime.Ticks) * h1.Ticks;
        }

        public DateTime? HitTestSlot(Point point, out long? userid)
        {
            logger.Info(ResourceStrings.GetString(2130901744));
            DateTime? result = null;
            userid = null;
            if (this.GetTimelineView().GetPeriods().Count > 0 && this.cellsize.Width > 0)
            {
                // The column is the X position divided by the column width, truncated. An X past
                // the last column leaves both outputs null.
                var index = (int)(point.X / this.cellsize.Width);
                if (index < this.GetTimelineView().GetPeriods().Count)
                {
                    userid = this.GetTimelineView().GetPeriods()[index].UserId;
                    result = this.GetTimelineView().GetPeriods()[index].Begin;

                    var deltatimespn = new TimeSpan(24, 0, 0);
                    var adjustmentTimeSpan = new TimeSpan(
                        (long) ((point.Y * deltatimespn.Ticks) / this.GetOwnerListView().Height));
                    var adjustedminut = adjustmentTimeSpan.Minutes / 15;
                    // Only the date of the period's Begin is kept. A Y equal to the full height
                    // gives 24 hours, whose Hours part is 0, so it maps to midnight at the start
                    // of that same date.
                    result = new DateTime(result.Value.Year, result.Value.Month, result.Value.Day, adjustmentTimeSpan.Hours, (adjustedminut * 15), 0);
                }
            }
            logger.Info(ResourceStrings.GetString(2130901715));
            return result;
        }
    }
}
