/*
 * Lets the user mail text to an address from a dialog. The constructor fills the first text box
 * from its caller, and the loaded handler puts the stored company address into the address box.
 * The send handler checks that address, mails the second text box's contents and closes the window
 * whether sending succeeds or fails.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using log4net;
namespace App
{
    /**
     * <summary>
     * Interaction logic for AddCompanyEmailDetails.xaml
     * </summary>
     */
    public sealed partial class CompanyEmailWindow : DialogWindowBase
    {
        /**
         * <summary>
         * Log.
         * </summary>
         */
        static readonly ILog Log = LogManager.GetLogger(ResourceStrings.rd(2130844635));

        /**
         * <summary>
         * Email address.
         * </summary>
         */
        string emailAddress;

        /**
         * <summary>
         * Constructor.
         * </summary>
         */
        public CompanyEmailWindow( Window owner, string initialText )
        {
            // The text passed in is shown as given; the mail goes to the address box.
            Log.Info( ResourceStrings.rd(2130844642));
            // The owner is set before the markup is loaded. The initial text is written after
            // InitializeComponent because the text box field is only assigned once the markup has
            // been built.
            Owner = owner;
            InitializeComponent();
            InitialValueTextBox.Text = initialText;
            Log.Info( ResourceStrings.rd(2130844671));
        }

        void OnWindowLoaded( object sender, RoutedEventArgs e )
        {
            Log.Info( ResourceStrings.rd(2130861814));
            CalendarService.DTO.CompanyEmailDTO companyEmail = EmailSettingsService.GetCompanyEmail();

            // The address box is filled only when the service returns a record with a non-null
            // address; otherwise it keeps whatever the markup gave it.
            if( companyEmail != null && companyEmail.EmailId != null )
            {
                emailAddress = companyEmail.EmailId;
                EmailTextBox.Text = emailAddress;
            }
            Log.Info( ResourceStrings.rd(2130861782));
        }

        void OnCloseClicked( object sender, System.Windows.Input.MouseButtonEventArgs e )
        {
            Close();
        }

        void OnCancelClicked( object sender, RoutedEventArgs e )
        {
            Close();
        }

        void OnSendClicked( object sender, RoutedEventArgs e )
        {
            Log.Info( ResourceStrings.rd(2130844583));

            // An empty or whitespace-only address stops here with an error box, and nothing is
            // sent.
            if( String.IsNullOrWhiteSpace( EmailTextBox.Text ) )
            {
                System.Windows.MessageBox.Show( LocalizedStrings.GetText2130851156(), LocalizedStrings.GetText2130850827(), MessageBoxButton.OK, MessageBoxImage.Error );
                e.Handled = true;
                return;
            }


            try
            {
                // The cursor is set back to the arrow before each message box, on success and on
                // failure, so the box does not appear under a busy cursor.
                System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;

                // The same localized text serves as the mail subject and as the caption of both
                // result boxes; the body is the second text box as typed.
                SmtpMailer.SendEmail( EmailTextBox.Text, LocalizedStrings.GetText2130851456(), SecondaryTextBox.Text );              

                System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Arrow;
                System.Windows.MessageBox.Show( LocalizedStrings.GetText2130893013(), LocalizedStrings.GetText2130851456(), MessageBoxButton.OK, MessageBoxImage.Information );
                Close();
            }
            catch( Exception ex )
            {
                System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Arrow;
                System.Windows.MessageBox.Show( LocalizedStrings.GetText2130893048(), LocalizedStrings.GetText2130851456(), MessageBoxButton.OK, MessageBoxImage.Error );
                Close();
                Log.Error( ex );
            }
            Log.Info( ResourceStrings.rd(2130844553));
        }
    }
}
