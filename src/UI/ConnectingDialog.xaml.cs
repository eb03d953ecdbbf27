/*
 * Control that is its own DataContext and exposes IsIndeterminable with change notification. Its
 * IsVisibleChanged handler copies the new visibility into that property. Anything bound to
 * IsIndeterminable therefore tracks whether the dialog is on screen.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace BelnoVio
{
    /// <summary>
    /// Interaction logic for ConnectingDialog.xaml
    /// </summary>
    public partial class ConnectingDialog : UserControl, INotifyPropertyChanged 
    {
        private bool _isIndeterminable;
        public ConnectingDialog()
        {
            InitializeComponent();
            this.DataContext = this; // set the whole UserControl as the DataContext
        }

        public bool IsIndeterminable
        {
            get { return _isIndeterminable; }
            // Notifies only on a real change, so repeated sets of the same value raise nothing.
            set { if (value != _isIndeterminable) { _isIndeterminable = value; NotifyPropertyChanged("IsIndeterminable"); } }
        }

        protected void NotifyPropertyChanged(String propertyName)
        {
            if (null != PropertyChanged)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void UserControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)

        {
            // For IsVisibleChanged, NewValue is the boxed bool of the new IsVisible.
            IsIndeterminable = (bool) e.NewValue;
        }
    }
}
