/*
 * A four-step setup wizard. Each step object is added to _pageModelCollection, and a matching step
 * button is added to StepButtonsPanel at the same index. _currentPage starts at 0 and selects both
 * the page shown in ContentGrid and the highlighted button. Next and Finish move on only when the
 * current step's Validate returns true. setButtonStatus enables and disables Previous, Next and
 * Finish according to the page position. Cancel and the close cross ask for confirmation, then
 * close both this wizard and the window returned by CurrentApp.GetInstance().
 */
using log4net;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
namespace App {
	public sealed partial class SetupWizardWindow : DialogWindowBase {
		private static readonly ILog _logger = LogManager.GetLogger(ResourceStrings.Reference(2130891245));
		private int _currentPage;
		private List<IWizardStep> _pageModelCollection;
		public SetupWizardWindow(Window owner) {
			_logger.Info(ResourceStrings.Reference(2130891048));
			this._pageModelCollection = new List<IWizardStep>();
			base.Owner = owner;
			this.InitializeComponent();
			WizardStepOne itmIntro = new WizardStepOne();
			this._pageModelCollection.Add(itmIntro);
			// The step objects and buttons must be added in the same order, because
			// showSelectedPage and setButtonStatus use the button index as the page index.
			this.StepButtonsPanel.Children.Add(this.getButton(itmIntro.GetTitle()));
			PasswordChangeView sourceTargetButton = new PasswordChangeView();
			this._pageModelCollection.Add(sourceTargetButton);
			this.StepButtonsPanel.Children.Add(this.getButton(sourceTargetButton.GetTitle()));
			CompanyInfoPanel schedule = new CompanyInfoPanel();
			this._pageModelCollection.Add(schedule);
			this.StepButtonsPanel.Children.Add(this.getButton(schedule.GetTitle()));
			EmailSettingsPanel summaryItm = new EmailSettingsPanel();
			this._pageModelCollection.Add(summaryItm);
			this.StepButtonsPanel.Children.Add(this.getButton(summaryItm.GetPanelTitle()));
			this.showSelectedPage();
			// Called directly with a null event argument to place the first step in ContentGrid,
			// since the constructor adds no page content itself.
			this.btnStart_Click(this, null);
			_logger.Info(ResourceStrings.Reference(2130891019));
		}
		private Button getButton(string content) {
			_logger.Info(ResourceStrings.Reference(2130891263));
			// getButton attaches no click handler; the step buttons only show progress through
			// their style.
			Button itmButton = new Button();
			itmButton.Content = content;
			itmButton.Height = 50.0;
			_logger.Info(ResourceStrings.Reference(2130891171));
			return itmButton;
		}
		private void showSelectedPage() {
			_logger.Info(ResourceStrings.Reference(2130891142));
			// Every child is a Button created by getButton, so the as-cast holds. FindResource
			// throws if either style key is missing from the application's resources.
			for (int i = 0; i < this.StepButtonsPanel.Children.Count; i++) {
				if (i == this._currentPage) {
					(this.StepButtonsPanel.Children[i] as Button).Style = ((Style)CurrentApp.GetInstance().FindResource(ResourceStrings.Reference(2130892396)));
				} else {
					(this.StepButtonsPanel.Children[i] as Button).Style = ((Style)CurrentApp.GetInstance().FindResource(ResourceStrings.Reference(2130892363)));
				}
			}
			_logger.Info(ResourceStrings.Reference(2130892333));
		}
		private void btnStart_Click(object sender, RoutedEventArgs e) {
			_logger.Info(ResourceStrings.Reference(2130892306));
			this.ContentGrid.Children.Add((this._pageModelCollection[0] as UserControl));
			this.PreviousButton.IsEnabled = false;
			if (this.ContentGrid.Children.Count > 1) {
				this.FinishButton.IsEnabled = false;
			}
			this.setButtonStatus();
			_logger.Info(ResourceStrings.Reference(2130892528));
		}
		private void btnBack_Click(object sender, RoutedEventArgs e) {
			_logger.Info(ResourceStrings.Reference(2130892493));
			if (this._currentPage > 0) {
				this._currentPage--;
				// The Count check guards the index before the shown page is swapped; the old page
				// is removed first so that only one step is ever in ContentGrid.
				if (this._pageModelCollection.Count > this._currentPage) {
					this.ContentGrid.Children.Clear();
					this.ContentGrid.Children.Add((this._pageModelCollection[this._currentPage] as UserControl));
				}
				this.setButtonStatus();
			}
			this.showSelectedPage();
			_logger.Info(ResourceStrings.Reference(2130892457));
		}
		private void btnNext_Click(object sender, RoutedEventArgs e) {
			_logger.Info(ResourceStrings.Reference(2130892420));
			// Validation runs on the page being left, and an invalid page keeps _currentPage
			// unchanged. Because setButtonStatus disables Next on the last page, the index never
			// goes past the last step.
			if ((this._pageModelCollection[this._currentPage].Validate())) {
				this._currentPage++;
				if (this._pageModelCollection.Count > this._currentPage) {
					this.ContentGrid.Children.Clear();
					this.ContentGrid.Children.Add((this._pageModelCollection[this._currentPage] as UserControl));
				}
				this.setButtonStatus();
			}
			this.showSelectedPage();
			_logger.Info(ResourceStrings.Reference(2130892640));
		}
		private void cross_MouseLeftButtonUp(object sender, MouseButtonEventArgs e) {
			_logger.Info(ResourceStrings.Reference(2130858275));
			if (MessageBoxResult.Yes == MessageBox.Show(LocalizedStrings.GetText2130893095(), LocalizedStrings.GetText2130851322(), MessageBoxButton.YesNo, MessageBoxImage.Hand)) {
				this.Close();
				CurrentApp.GetInstance().Close();
			}
			e.Handled = true;
			_logger.Info(ResourceStrings.Reference(2130858258));
		}
		private void setButtonStatus() {
			_logger.Info(ResourceStrings.Reference(2130892667));
			if (this._currentPage == 0) {
				this.FinishButton.IsEnabled = false;
				this.PreviousButton.IsEnabled = false;
				this.NextButton.IsEnabled = true;
			} else {
				// With four step buttons the last index is 3: moving from page 2 to 3 enables
				// Finish and Previous and disables Next.
				if (this._currentPage == this.StepButtonsPanel.Children.Count - 1) {
					this.FinishButton.IsEnabled = true;
					this.PreviousButton.IsEnabled = true;
					this.NextButton.IsEnabled = false;
				} else {
					this.FinishButton.IsEnabled = false;
					this.PreviousButton.IsEnabled = true;
					this.NextButton.IsEnabled = true;
				}
			}
			_logger.Info(ResourceStrings.Reference(2130892586));
		}
		private void btnFinish_Click(object sender, RoutedEventArgs e) {
			_logger.Info(ResourceStrings.Reference(2130892568));
			// The last step is validated before the wizard closes. The InfoDialogWindow below,
			// owned by the CurrentApp window, is then shown modally whether or not validation
			// passed.
			if ((this._pageModelCollection[this._currentPage].Validate())) {
				this.Close();
			}
			e.Handled = true;
			InfoDialogWindow mw = new InfoDialogWindow(CurrentApp.GetInstance());
			mw.ShowInTaskbar = false;
			mw.ShowDialog();
			_logger.Info(ResourceStrings.Reference(2130892790));
		}
		private void btnCancel_Click(object sender, RoutedEventArgs e) {
			_logger.Info(ResourceStrings.Reference(2130892755));
			// Only a Yes closes this wizard and then the CurrentApp window; any other answer
			// leaves both open.
			if (MessageBoxResult.Yes == MessageBox.Show(LocalizedStrings.GetText2130893095(), LocalizedStrings.GetText2130851322(), MessageBoxButton.YesNo, MessageBoxImage.Hand)) {
				this.Close();
				CurrentApp.GetInstance().Close();
			}
			e.Handled = true;
			_logger.Info(ResourceStrings.Reference(2130892722));
		}
	}
}
