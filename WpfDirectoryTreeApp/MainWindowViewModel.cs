/*
 * Drives the main window: it builds a directory tree from the system drive's root and converts it
 * into tree items with icons. It routes the tree's selection to either the file view or the
 * directory view, and remembers which side the tree sits on between runs. The window must call
 * InitializeDirectoryTree before the delegates do anything more than the no-op defaults. That call
 * builds the tree and performs one panel switch.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using TreeBuilderLib;
using WpfCommonLib;
using WpfDirCtrl;
using WpfFileCtrl;
using WpfTreeCtrl;


namespace WpfDirectoryTreeApp {
  public class MainWindowViewModel : NotificationObject {
    public delegate void LogPathDelegate(string path);
    public delegate void PanelsPositionDelegate(int posTree, int posContent);


    public MainWindowViewModel() {
      // The system directory's drive root. If the working directory is on that same drive, it is
      // reset to the root, which ImageResourseDir depends on.
      _rootPath = Path.GetPathRoot(Environment.SystemDirectory);
      _initWorkingDir = Directory.GetCurrentDirectory();
      if (Path.GetPathRoot(_initWorkingDir) == _rootPath) {
        Directory.SetCurrentDirectory(_rootPath);
      }
      // Saves the panel side to the exe's config. It assumes a TreePosition key already exists
      // there.
      CmdClosing = new RelayCommand(parameter => {
        Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
        config.AppSettings.Settings["TreePosition"].Value = TreeLeftPos ? "Left" : "Right";
        config.Save(ConfigurationSaveMode.Full);
      }, null);
      // Flips the side, then maps it to grid columns. With the tree on the left it uses tree 0 and
      // content 2; with it on the right it uses tree 2 and content 0.
      CmdSwitchPanels = new RelayCommand(delegate(object parameter) {
        TreeLeftPos = !TreeLeftPos;
        int posTree = 0;
        int posContent = 2;
        if (!TreeLeftPos) {
          posTree = 2;
          posContent = 0;
        }
        _dlgtPanelsPosition(posTree, posContent);
      }, null);
      // The stored side is read in inverted form on purpose, because InitializeDirectoryTree
      // toggles it once. "Right" reads as true, the toggle makes it false, and the tree lands in
      // column 2. If the key can't be read, the value stays true, so the tree also starts on the
      // right.
      AppSettingsReader reader = new AppSettingsReader();
      TreeLeftPos = true;
      try {
        TreeLeftPos = ((string)reader.GetValue("TreePosition", typeof(string))).ToLower() == "right";
      } catch { }
    }


    public static string ImageResourseDir {
      get {
        return Path.Combine(Directory.GetCurrentDirectory(), IMAGE_RESOURCE_FOLDER);
      }
    }


    public ImageSource SwitchPanelsButtonImageSource {
      get {
        return new BitmapImage(new Uri(_uriFolder + SWITCH_PANELS_BUTTON_IMAGE));
      }
    }


    public bool TreeLeftPos { get; private set; }


    public RelayCommand CmdClosing { get; private set; }


    public RelayCommand CmdSwitchPanels { get; private set; }


    public bool IsFile {
      get { return _isFile; }
      private set {
        _isFile = value;
        RaisePropertyChanged("IsFile");
      }
    }


    public bool IsDir {
      get { return _isDir; }
      set {
        _isDir = value;
        RaisePropertyChanged("IsDir");
      }
    }


    public void InitializeDirectoryTree(object treeDataContext, object fileDataContext, object dirDataContext, LogPathDelegate dlgtLogPath, PanelsPositionDelegate dlgtPanelsPosition) {
      _dlgtLogPath = dlgtLogPath;
      _dlgtPanelsPosition = dlgtPanelsPosition;
      _vmFile = fileDataContext as FileViewModel;
      _vmDir = dirDataContext as DirViewModel;
      _vmTree = treeDataContext as TreeViewModel;
      // Each selection first clears both flags, so a null selection leaves IsFile false and IsDir
      // true. Otherwise exactly one of the file and directory views gets the path, and the other
      // gets null.
      _vmTree.Initialize((selectedItem) => {
        IsFile = false;
        IsDir = !IsFile;
        if (selectedItem == null) {
          return;
        }
        IsFile = selectedItem.IsFile;
        IsDir = !IsFile;
        _vmFile.FilePath = IsFile ? selectedItem.Path : null;
        _vmDir.DirPath = IsDir ? selectedItem.Path : null;
      },
      (path) => { BuildDirectoryTree(path); });
      BuildDirectoryTree(RootPath);
      // Applies the loaded panel side and sets the column widths through the window's delegate.
      CmdSwitchPanels.Execute(null);
    }


    /// <summary>
    /// Logs the path, then either an error or nothing. Each call ends with a newline, so each build
    /// forms one log entry. An exception is shown in a message box and does not propagate.
    /// </summary>
    private void BuildDirectoryTree(string path) {
      try {
        _dlgtLogPath(path);
        StorageItem[] lstStorageItem = TreeParser.BuildDirectoryTree(path);
        if (lstStorageItem != null && lstStorageItem.Length > 0) {
          _vmTree.TreeItemsSource = dlgtStorageItemsConverter(lstStorageItem);
        } else {
          _dlgtLogPath(string.Format("ERROR occurred while accesseing \"{0}\".", path));
        }
      } catch (Exception ex) {
        _dlgtLogPath(ex.ToString());
        MessageBox.Show(ex.ToString(), "Management Console", MessageBoxButton.OK, MessageBoxImage.Error);
      }
      _dlgtLogPath(Environment.NewLine);
    }


    /// <summary>
    /// Pack URI prefix for embedded images, built from the assembly's short name, which is the text
    /// of FullName before the first comma.
    /// </summary>
    private static readonly string _uriFolder = string.Format("pack://application:,,,/{0};component/{1}/", Assembly.GetExecutingAssembly().FullName.Split(',')[0], IMAGE_RESOURCE_FOLDER);


    /// <summary>
    /// A file gets the file icon, and a folder gets the open or closed icon by its IsOpenFolder
    /// flag.
    /// </summary>
    private static ImageSource GetImageSource(StorageItem storageItem) {
      return new BitmapImage(new Uri(_uriFolder + (storageItem.IsFile ? FILE_ICON : storageItem.IsOpenFolder ? OPEN_FOLDER_ICON : CLOSED_FOLDER_ICON)));
    }


    public string RootPath {
      get { return _rootPath; }
    }


    private const string IMAGE_RESOURCE_FOLDER = "ImageResources";
    private const string OPEN_FOLDER_ICON = "OpenFolderIcon.ico";
    private const string CLOSED_FOLDER_ICON = "ClosedFolderIcon.ico";
    private const string FILE_ICON = "FileIcon.ico";
    private const string SWITCH_PANELS_BUTTON_IMAGE = "SwitchPanels.gif";


    private LogPathDelegate _dlgtLogPath = (path) => { };
    private PanelsPositionDelegate _dlgtPanelsPosition = (int posTree, int posContent) => { };


    private readonly string _rootPath;
    private readonly string _initWorkingDir;


    private TreeViewModel _vmTree;
    private FileViewModel _vmFile;
    private DirViewModel _vmDir;


    private bool _isFile;
    private bool _isDir;


    /// <summary>
    /// Recursively converts a whole subtree, giving each node its icon.
    /// </summary>
    private static Converter<StorageItem, StorageItemInTree> dlgtStorageItemConverter = (StorageItem item) => {
      return new StorageItemInTree() {
        Path = item.Path,
        IsFile = item.IsFile,
        IsOpenFolder = item.IsOpenFolder,
        LstSubItem = dlgtStorageItemsConverter(item.LstSubItem) as StorageItemInTree[],
        ImgSource = GetImageSource(item)
      };
    };


    private static Converter<IEnumerable<StorageItem>, IEnumerable<StorageItemInTree>> dlgtStorageItemsConverter = (IEnumerable<StorageItem> items) => {
      List<StorageItemInTree> lstTreeItems = new List<StorageItemInTree>();
      foreach (StorageItem item in items) {
        lstTreeItems.Add(dlgtStorageItemConverter(item));
      }
      // An empty sequence yields null rather than an empty array, so leaf items have a null
      // LstSubItem.
      return lstTreeItems.Count <= 0 ? null : lstTreeItems.ToArray();
    };


    private object _synch = new object();
  }
}
