/*
 * Modal window where the user picks an account and chooses to test or trade. A caller fills the
 * account list, selects one, shows the window with ShowDialog, and then reads Selection and the
 * getters. Test closes the window at once. Trade only plays a storyboard on the embedded settings
 * control. That control's OnTradeOk sets Trade and closes the window, and its OnTradeCancel plays
 * a cancel storyboard on the window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace BelnoVio
{
    /// <summary>
    /// Interaction logic for AutoTradingWindow.xaml
    /// </summary>
    public partial class AutoTradingWindow : Window
    {
        /// <summary>
        /// If the window is closed by any other route, this keeps its default, Test, the enum's
        /// first member.
        /// </summary>
        public TestOrTradeUI.UIOption Selection { get; set; }
        public AutoTradingWindow()
        {
            InitializeComponent();
            autoTradingSettingsControl.OnTradeOk += OnTradeOkHandler;
            autoTradingSettingsControl.OnTradeCancel += OnTradeCancelHandler;
        }

        public void AddAccount(string accountName)
        {
            autoTradingSettingsControl.accountComboBox.Items.Add(accountName);
        }

        public void SelectAccount(string accountName)
        {
            int index = autoTradingSettingsControl.accountComboBox.Items.IndexOf(accountName);
            // IndexOf returns -1 for a name that is not in the list, so an unknown or null account
            // falls back to the first item.
            autoTradingSettingsControl.accountComboBox.SelectedIndex = index >= 0 ? index : 0;
        }

        public string GetSelectedAccount()
        {
            // Gives null when nothing is selected or the selected value is not a string.
            return autoTradingSettingsControl.accountComboBox.SelectedValue as String;
        }

        public bool GetConfirmation()
        {
            // IsChecked is a nullable bool; the indeterminate state counts as confirming.
            if (autoTradingSettingsControl.displayCheck.IsChecked == null)
                return true; // by default confirm
            else 
                return (bool) autoTradingSettingsControl.displayCheck.IsChecked;
        }

        public bool GetDoNotDisplayAgain()
        {
            return (bool)donotdisplayCheck.IsChecked;
        }

        private void testButton_Click(object sender, RoutedEventArgs e)
        {
            Selection = TestOrTradeUI.UIOption.Test;
            Close();
        }

        private void tradeButton_Click(object sender, RoutedEventArgs e)
        {
            // Neither closes the window nor sets Selection; both happen only when the settings
            // control raises OnTradeOk.
            autoTradingSettingsControl.BeginStoryboard(autoTradingSettingsControl.FindResource("OnCheckedAuto") as Storyboard); 
        }

        public void OnTradeOkHandler()
        {
            Selection = TestOrTradeUI.UIOption.Trade;
            Close();
        }

        public void OnTradeCancelHandler()
        {
            this.BeginStoryboard(this.FindResource("OnTradeCancel") as Storyboard); 
        }
    }
}
