/*
 * Holds the data behind a file tree and turns tree events into host callbacks. StorageItemInTree
 * describes one file or folder with its child items and icon, and TreeViewModel exposes the root
 * items for binding. A host calls Initialize to supply two callbacks; until then both are empty
 * lambdas. A selection change goes through SelectedItem, which raises change notification and then
 * the selection callback, while a double-click hands over only the item's path.
 */
using System.Collections.Generic;
using System.Collections;
using System.IO;
using WpfCommonLib;
using System;
using System.Windows.Controls;
using System.Windows.Media;

namespace WpfTreeCtrl
{
	public class StorageItemInTree
	{
		public string Path
		{
			get;
			set;
		}
		public bool IsFile
		{
			get;
			set;
		}
		public bool IsOpenFolder
		{
			get;
			set;
		}
		public StorageItemInTree[] LstSubItem
		{
			get;
			set;
		}
		/// <summary>
		/// Takes the text after the last backslash, so C:\Data\a.txt gives a.txt, and a path ending
		/// in a backslash gives an empty string.
		/// </summary>
		public string Name
		{
			get
			{
				// 没有路径数据，直接返回null
				if (string.IsNullOrEmpty (Path)) {
					return null;
				}
				// 取文件的名字
				var pathParts = Path.Split ('\\');
				return pathParts [pathParts.Length - 1];
			}
		}
		public ImageSource ImgSource
		{
			get;
			set;
		}
	}

	public class TreeViewModel : NotificationObject
	{
		#region CmdSelectedItemChanged
		public RelayCommand<StorageItemInTree> CmdSelectedItemChanged
		{
			get;
			private set;
		}
		private IEnumerable<StorageItemInTree> treeItemsSource;
		private StorageItemInTree selectedItem;

		public delegate void SelectedItemChangedDelegate(StorageItemInTree selectedItem);
		/// <summary>
		/// Starts as a no-op so SelectedItem can invoke it before Initialize has been called.
		/// </summary>
		private SelectedItemChangedDelegate dlgtSelectedItemChanged = selectedItem => { };
		#endregion CmdSelectedItemChanged

		#region CmdMouseDoubleClick
		public RelayCommand<StorageItemInTree> CmdMouseDoubleClick
		{
			get;
			private set;
		}

		public delegate void MouseDoubleClickDelegate(string path);
		private MouseDoubleClickDelegate dlgtMouseDoubleClick = path => { };

		#endregion CmdMouseDoubleClick

		public TreeViewModel()
		{
			this.CmdSelectedItemChanged = new RelayCommand<StorageItemInTree>((StorageItemInTree parameter) => {
				SelectedItem = parameter;
			}, null);
			this.CmdMouseDoubleClick = new RelayCommand<StorageItemInTree> ((StorageItemInTree parameter) => {
				// The host callback receives only the item's path string, not the item itself.
				this.dlgtMouseDoubleClick(parameter.Path);
			}, null);
		}

		public void Initialize(SelectedItemChangedDelegate dlgtSelectedItemChanged, MouseDoubleClickDelegate dlgtMouseDoubleClick)
		{
			this.dlgtSelectedItemChanged = dlgtSelectedItemChanged;
			this.dlgtMouseDoubleClick = dlgtMouseDoubleClick;
		}

		public IEnumerable TreeItemsSource
		{
			get { return treeItemsSource; }
			set
			{
                // A value that is not an IEnumerable<StorageItemInTree> is stored as null, and
                // notification is still raised.
                treeItemsSource = value as IEnumerable<StorageItemInTree>;
				RaisePropertyChanged("TreeItemsSource");
			}
		}

		internal StorageItemInTree SelectedItem
		{
			get { return selectedItem; }
			set 
			{ 
				this.selectedItem = value; 
				RaisePropertyChanged("SelectedItem");
				// 拓展代码，选中条目切换后，调用回调
				dlgtSelectedItemChanged(this.selectedItem);
			}
		}
	}
}
