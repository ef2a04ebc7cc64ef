/*
 * Code-behind that wires the window's tree, file and directory controls to the view model,
 * gathering log output in a text box. It also moves the tree and content panels between grid
 * columns whenever the view model reports new positions.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;


namespace WpfDirectoryTreeApp {
  /// <summary>
  /// MainWindow.xaml の相互作用ロジック
  /// </summary>
  public partial class MainWindow : Window {
    public MainWindow() {
      InitializeComponent();
      // Runs before the view model is set up, because that set-up swaps the panels at once and the
      // delegate below then needs column 2's initial width.
      StoreContentWidth();
      _vm = DataContext as MainWindowViewModel;
      _vm.InitializeDirectoryTree(ctrlTree.DataContext, ctrlFile.DataContext, ctrlDir.DataContext,
      path => {
        txbLog.Text += path;
      },
      (posTree, posContent) => {
        grdTree.SetValue(Grid.ColumnProperty, posTree);
        grdContent.SetValue(Grid.ColumnProperty, posContent);
        // The tree column sizes to its content, and the content column gets the saved width
        // wherever it now sits.
        grdCentral.ColumnDefinitions[posTree].Width = GridLength.Auto;
        grdCentral.ColumnDefinitions[posContent].Width = _glContent;
      });
    }


    private void Exit_Click(object sender, RoutedEventArgs e) {
      Close();
    }


    private void Window_Closing(object sender, CancelEventArgs e) {
      _vm.CmdClosing.Execute(null);
    }


    private void StoreContentWidth() {
      _glContent = grdCentral.ColumnDefinitions[2].Width;
    }


    private MainWindowViewModel _vm;


    private GridLength _glContent;
  }
}
