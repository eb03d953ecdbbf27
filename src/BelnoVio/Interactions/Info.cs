/*
 * Holds one dialog entry's name, status and warning-icon visibility, and raises PropertyChanged
 * after each setter runs so that bound WPF views refresh.
 */
using System;
using System.ComponentModel;
using System.Windows;

namespace BelnoVio.Interactions
{
    public partial class Info : INotifyPropertyChanged
    {
        /// <summary>
        /// Both assignments go through the setters, but no handler can be attached yet, so these
        /// notifications reach nobody.
        /// </summary>
        public Info(string name = "", Status fileState = Status.Pending)
        {
            Name = name;
            State = fileState;
        }

        public string Name
        {
            get { return name; }
            set
            {
               
                name = value;
                NotifyPropertyChanged("Name");
            }
            
        }


        public Status State
        {
            get { return status; }
            set
            {
                status = value;
                NotifyPropertyChanged("State");
            }
        }

        /// <summary>
        /// Stays hidden until a caller sets it to Visible.
        /// </summary>
        private Visibility _warningImage = Visibility.Hidden;
        public Visibility WarningImage
        {
            get { return _warningImage; }
            set
            {
                _warningImage = value;
                NotifyPropertyChanged("WarningImage");
            }
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Sends nothing when there are no subscribers, and fires on every set, even when the value
        /// is unchanged.
        /// </summary>
        private void NotifyPropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
