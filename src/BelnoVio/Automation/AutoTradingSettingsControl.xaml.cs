/*
 * Hosts an auto-trading settings panel that turns its OK and Cancel buttons into OnTradeOk and
 * OnTradeCancel events and reacts to two embedded disclaimers. Declining the automation disclaimer
 * plays the OnCancelClick storyboard and also raises OnTradeCancel. Declining the confirmation
 * disclaimer plays that dialog's OnClick storyboard and ticks displayCheck.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace BelnoVio
{
	/// <summary>
	/// Description for AutoTradingSettings.
	/// </summary>
	public partial class AutoTradingSettingsControl : UserControl
	{
		public AutoTradingSettingsControl()
		{
			InitializeComponent();
			
			autoDialog.OnAgree += new AutomationDisclaimerControl.AgreeEvent(OnAgreeHandler);
			autoDialog.OnDoNotAgree += new AutomationDisclaimerControl.DoNotAgreeEvent(OnDoNotAgreeHandler);
			confirmDialog.OnDoNotAgree += new ConfirmationDisclaimerControl.DoNotAgreeEvent(OnConfirmDoNotAgreeHandler);
		}
		
		public delegate void TradeOKEvent();
		public event TradeOKEvent OnTradeOk;
		
		private void okButton_Click(object sender, RoutedEventArgs e)
		{
			if(OnTradeOk != null)
				OnTradeOk();
		}
		
		public delegate void TradeCancelEvent();
		public event TradeCancelEvent OnTradeCancel;
		
		private void cancelButton_Click(object sender, RoutedEventArgs e)
		{
			if(OnTradeCancel != null)
				OnTradeCancel();
		}
		
		/// <summary>
		/// Agreeing to the automation disclaimer is subscribed but triggers nothing here.
		/// </summary>
		public void OnAgreeHandler()
		{
		}

		public void OnDoNotAgreeHandler()
		{
			this.BeginStoryboard((Storyboard)FindResource("OnCancelClick"));
			
			if(OnTradeCancel != null)
				OnTradeCancel();
		}

		public void OnConfirmDoNotAgreeHandler()
		{
			confirmDialog.BeginStoryboard((Storyboard)confirmDialog.FindResource("OnClick"));
			displayCheck.IsChecked = true;
		}
	}
}
