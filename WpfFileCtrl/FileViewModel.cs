/*
 * Holds a file path that raises change notification and a command that shows the path in a message
 * box. While the box is open, the command reports itself unavailable.
 */
using WpfCommonLib;
using System.Windows;

namespace WpfFileCtrl
{
  public class FileViewModel : NotificationObject
  {
    string _filePath;

    public RelayCommand CmdFile { get; private set; }
    bool _bEnabled = true;

    public FileViewModel()
    {
      CmdFile = new RelayCommand(
        p => {
          _bEnabled = false;
          CmdFile.RaiseCanExecuteChanged();

          MessageBox.Show(
            string.Format(
              "Button in File was clicked!\n\n{0}",
              FilePath
              ),
            "File",
            MessageBoxButton.OK
            );

          _bEnabled = true;
          CmdFile.RaiseCanExecuteChanged();
        },
        p => _bEnabled
        );
    }

    public string FilePath
    {
      set
      {
        _filePath = value;
        RaisePropertyChanged("FilePath");
      }
      get
      {
        return _filePath;
      }
    }
  }
}
