using System.Windows.Controls;

namespace WpfTreeCtrl
{
	/// <summary>
	/// Interaction logic for TreeControl.xaml
	/// </summary>
	public partial class TreeControl : UserControl
	{
		/// <summary>
		/// Loads the markup that defines the trvDir tree view.
		/// </summary>
		public TreeControl()
		{
			InitializeComponent();
		}
	}
}
