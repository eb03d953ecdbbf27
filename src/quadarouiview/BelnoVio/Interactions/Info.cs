using System;
using System.ComponentModel;
using System.Windows;

namespace BelnoVio.Interactions
{
    public class Info : INotifyPropertyChanged
    {
        public Info(string name = "", Status fileState = Status.Pending)
        {
            Name = name;
            State = fileState;
        }
        private string _name;

        public string Name
        {
            get { return _name; }
            set
            {
               
                _name = value;
                NotifyPropertyChanged("Name");
            }
            
        }


        private Status _state;
        public Status State
        {
            get { return _state; }
            set
            {
                _state = value;
                NotifyPropertyChanged("State");
            }
        }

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
