/*
 * Dependency object describing one displayed period for a user: Begin, End and Header are
 * dependency properties, so they can be bound or styled, while UserId is a plain field that raises
 * no change notification.
 */
namespace BusinessCalendarApp.UIControls
{
    using System;
    using System.Windows;
    using App;

    public class AppointmentViewPeriod : DependencyObject
    {
        public static readonly DependencyProperty BeginProperty = DependencyProperty.Register(ResourceStrings.Get(2130887702), typeof(DateTime), typeof(AppointmentViewPeriod));

        public static readonly DependencyProperty EndProperty = DependencyProperty.Register(ResourceStrings.Get(2130887906), typeof(DateTime), typeof(AppointmentViewPeriod));

        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register(ResourceStrings.Get(2130901685), typeof(object), typeof(AppointmentViewPeriod));

        private long userId;

        public long UserId
        {
            get
            {
                return userId;
            }
            set
            {
                userId = value;
            }
        }

        public DateTime Begin
        {
            get
            {
                // Returns default(DateTime) until set, since the registration gives no default
                // value.
                return (DateTime)GetValue(BeginProperty);
            }
            set
            {
                SetValue(BeginProperty, value);
            }
        }

        public DateTime End
        {
            get
            {
                return (DateTime)GetValue(EndProperty);
            }
            set
            {
                SetValue(EndProperty, value);
            }
        }

        public object Header
        {
            get
            {
                // Header is typed object, so any content, such as a string or an element, may be
                // set.
                return GetValue(HeaderProperty);
            }
            set
            {
                SetValue(HeaderProperty, value);
            }
        }
    }
}
