/*
 * Holds a directory path for binding and raises a change notification whenever it is set.
 */
using WpfCommonLib;

namespace WpfDirCtrl
{
    /// <summary>
    /// ディレクトリ表示用の View Model クラスです。
    /// </summary>
    public class DirViewModel : NotificationObject
    {
        private string _dirPath;
        /// <summary>
        /// ディレクトリパスを取得/設定します。
        /// </summary>
        public string DirPath
        {
            get { return _dirPath; }
            set
            {
                _dirPath = value;
                // The passed name must match the property for bindings to update.
                RaisePropertyChanged("DirPath");
            }
        }
    }
}
