/*
 * Forwards tree view selection changes and double-clicks to the commands of the TreeViewModel that
 * is set as DataContext.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace WpfTreeCtrl
{
	/// <summary>
	/// Interaction logic for TreeControl.xaml
	/// </summary>
	public partial class TreeControl : UserControl
	{
		public TreeControl()
		{
			InitializeComponent();
		}

		private void trvDir_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
		{
			((TreeViewModel)DataContext).CmdSelectedItemChanged.Execute(e.NewValue);
		}

		/// <summary>
		/// Sends the tree's current selection rather than the element under the mouse.
		/// </summary>
		private void trvDir_MouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			((TreeViewModel)DataContext).CmdMouseDoubleClick.Execute(trvDir.SelectedItem);
		}
	}
}
