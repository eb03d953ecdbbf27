/*
 * A WPF user control whose code-behind only calls InitializeComponent to load its XAML-defined
 * content.
 */
using BelnoVio.Interactions;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;

using System.Windows.Threading;

namespace BelnoVio
{
    public partial class WorkingOfflineDialog : UserControl
    {
        public WorkingOfflineDialog()
        {
            InitializeComponent();
        }
    }
}
