/*
 * Code-behind for a WPF user control; the constructor loads its XAML-defined content.
 */
using System.Windows;
using System.Windows.Controls;

namespace WpfDirCtrl
{
    /// <summary>
    /// DirControl.xaml の相互作用ロジック
    /// </summary>
    public partial class DirControl : UserControl
    {
        public DirControl()
        {
            InitializeComponent();
        }
    }
}
