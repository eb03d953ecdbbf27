/*
 * Popup window that relays a double-click on its content as a parameterless OnClick event and runs
 * its load storyboard only while the window is shown.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace BelnoVio
{
    public partial class PopupWindow : Window
    {
        public delegate void Click();
        public event Click OnClick;

        public PopupWindow()
        {
            InitializeComponent();
        }

        private void downloadingContentWindow_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Raising an event with no subscribers would throw, so the popup works without any
            // handler.
            if (OnClick != null)
                OnClick();
        }

        private void Window_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // IsVisibleChanged fires on every show and hide, so the animation starts again each
            // time the popup reappears.
            if (IsVisible)
                OnLoad_BeginStoryboard.Storyboard.Begin();
            else
                OnLoad_BeginStoryboard.Storyboard.Stop();
        }
    }
}
