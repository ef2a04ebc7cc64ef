using System.Windows;


namespace WpfDirectoryTreeApp {
  public partial class App : Application {
  }
}
