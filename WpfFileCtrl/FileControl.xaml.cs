/*
 * WPF user control code-behind that only loads its XAML-defined content.
 */
using System.Windows;
using System.Windows.Controls;

namespace WpfFileCtrl
{
  /// <summary>
  /// FileControl.xaml の相互作用ロジック
  /// </summary>
  public partial class FileControl : UserControl
  {
    public FileControl()
    {
      // Without this call, the XAML-declared content never loads.
      InitializeComponent();
    }
  }
}
