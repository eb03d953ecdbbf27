/*
 * Hosts the downloading-content control, whose layout InitializeComponent loads from the paired
 * XAML markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace BelnoVio
{
    public partial class DownloadingContentWindow : UserControl
    {
        public DownloadingContentWindow()
        {
            InitializeComponent();
        }
    }
}
