/*
 * Shows an automation disclaimer with two buttons and relays each click as a parameterless event,
 * OnAgree or OnDoNotAgree; with no subscriber a click has no effect, since each handler checks for
 * null before raising.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

using com.quadaro.commons;

namespace BelnoVio
{
	/// <summary>
	/// Description for AutomationDisclaimer.
	/// </summary>
	public partial class AutomationDisclaimerControl : UserControl
	{
		public AutomationDisclaimerControl()
		{
			InitializeComponent();
		}
		
		public delegate void AgreeEvent();
		public event AgreeEvent OnAgree;
		private void iagreeButton_Click(object sender, RoutedEventArgs e)
		{
			if(OnAgree != null)
				OnAgree();
		}
		
		public delegate void DoNotAgreeEvent();
		public event DoNotAgreeEvent OnDoNotAgree;
		
		private void idonotagreeButton_Click(object sender, RoutedEventArgs e)
		{
			if(OnDoNotAgree != null)
				OnDoNotAgree();
		}
	}
}
