/*
 * The entry point runs the WPF application only when this process has just created a named mutex,
 * which limits the program to one running instance; otherwise it shows a message and exits. The
 * mutex is disposed only after Run returns, so it stays held for the whole session. Start-up
 * exceptions and unhandled UI-thread exceptions are both shown to the user and logged.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Threading;
using log4net;
namespace App {
	public sealed partial class MainApplication : Application {
		private static bool _IsPreviousInstanceRunning = false;
		private static readonly ILog _logger = LogManager.GetLogger(ResourceStrings.Reference(2130860635));
		public MainApplication() {
			this.StartupUri = new Uri(ResourceStrings.Reference(2130860718), UriKind.Relative);
		}
		[STAThread]
		public static void Main() {
			try {
				// Sets the default Language of every FrameworkElement to the current culture, so
				// binding formats follow the user's regional settings instead of WPF's fixed
				// default.
				FrameworkElement.LanguageProperty.OverrideMetadata(typeof(FrameworkElement), new FrameworkPropertyMetadata(XmlLanguage.GetLanguage(System.Globalization.CultureInfo.CurrentCulture.IetfLanguageTag)));
				// The out value is the mutex's createdNew flag, so true here means no other
				// instance held the name.
				Mutex mutex = new Mutex(true, ResourceStrings.Reference(2130860581), out MainApplication._IsPreviousInstanceRunning);
				try {
					if (MainApplication._IsPreviousInstanceRunning) {
						MainApplication app = new MainApplication();
						app.InitializeComponent();
						app.Run();
					} else {
						MessageBox.Show(LocalizedStrings.GetText2130849234(), LocalizedStrings.GetText2130890962(), MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.OK);
					}
				} finally {
					((IDisposable)mutex).Dispose();
				}
			} catch (Exception exp) {
				MessageBox.Show(LocalizedStrings.GetText2130850848(), LocalizedStrings.GetText2130851322(), MessageBoxButton.OK, MessageBoxImage.Hand);
				MainApplication._logger.Error(ResourceStrings.Reference(2130860785), exp);
			}
		}
		private void Application_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e) {
			MessageBox.Show(LocalizedStrings.GetText2130891642(), LocalizedStrings.GetText2130851322(), MessageBoxButton.OK, MessageBoxImage.Hand);
			MainApplication._logger.Error(ResourceStrings.Reference(2130860756), e.Exception);
			// Marking the exception handled keeps the dispatcher running, so the application stays
			// open after the error is shown.
			e.Handled = true;
		}
	}
}
