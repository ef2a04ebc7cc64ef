/*
 * Walks the file system and reports each folder and file to three callbacks, so a consumer can
 * turn the walk into nested output. A folder's open callback fires before anything inside it and
 * its close callback after, while each file gets the process callback. BuildOneLevelTree reports
 * only the chain of folders down to a target plus the target's direct contents, while
 * BuildFullTree recurses through everything below a path and also links parents to children.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace TreeBuilderLib
{
    #region TreeBuilder class

    public class TreeBuilder
    {
        #region Delegate type definitions

        internal delegate void CloseDirectoryDelegate(StrgItem item);
        internal delegate void OpenDirectoryDelegate(StrgItem item);
        internal delegate void ProcessFileDelegate(StrgItem item);

        #endregion

        #region Internal properties

        /// <summary>
        /// Code elsewhere in the assembly can assign the callbacks, but only this class can read
        /// and invoke them; TreeBuilderHelper wires all three in its constructor.
        /// </summary>
        internal OpenDirectoryDelegate DlgtOpenDirectory { private get; set; }
        internal CloseDirectoryDelegate DlgtCloseDirectory { private get; set; }
        internal ProcessFileDelegate DlgtProcessFile { private get; set; }

        #endregion

        #region Public properties

        /// <summary>
        /// Current nesting inside BuildFullTree. A callback for the top-level item reads 1, and
        /// callbacks for its children read 2.
        /// </summary>
        public int Depth { get; private set; }

        #endregion

        #region Constructor

        public TreeBuilder()
        {
            Depth = 0;
        }

        #endregion

        #region Build 1-level directory tree

        /// <summary>
        /// Builds a directory-tree (only one opened directory)
        /// </summary>
        /// <param name="path">the target path</param>
        public void BuildOneLevelTree(string path)
        {
            // A null or empty path produces no callbacks at all.
            if (!string.IsNullOrEmpty(path))
            {
                string fullPath = System.IO.Path.GetFullPath(path);
                // Splitting the absolute path yields one segment per level, e.g. "C:\Data\Logs"
                // gives "C:", "Data" and "Logs". Empty segments, such as one after a trailing
                // separator, are skipped below.
                string[] arrPaths = fullPath.Split(System.IO.Path.DirectorySeparatorChar);
                StrgItem currItem = null;
                List<StrgItem> lstOpenFolders = new List<StrgItem>();

                foreach (string currFolder in arrPaths)
                {
                    if (!string.IsNullOrEmpty(currFolder))
                    {
                        StrgItem subItem = null;
                        // Rebuilds the path one level at a time: "C:", then "C:\Data", then
                        // "C:\Data\Logs". A segment that exists as neither a folder nor a file is
                        // skipped and leaves currItem unchanged.
                        string currPath = (currItem != null ? currItem.Path + Path.DirectorySeparatorChar : string.Empty) + currFolder;

                        if (System.IO.Directory.Exists(currPath))
                        {
                            subItem = new StrgItem(currItem, currPath, true);

                            // Invoked without a null check, so the open callback must already be
                            // assigned. The folder stays open until the final loop, so every later
                            // item nests inside it.
                            DlgtOpenDirectory(subItem);

                            currItem = subItem;
                            lstOpenFolders.Add(subItem);
                        }
                        else
                        {
                            if (System.IO.File.Exists(currPath))
                            {
                                subItem = new StrgItem(currItem, currPath, false);

                                DlgtProcessFile(subItem);

                                currItem = subItem;
                            }
                        }
                    }
                }

                // No segment existed, so nothing was opened and there is nothing to list or close.
                if (currItem != null)
                {
                    //loop current directory's subdirectories
                    if (currItem.IsDir)
                    {
                        // Only the last item is listed, and only if it is a folder. Errors from
                        // GetDirectories or GetFiles are not caught here and reach the caller.
                        string[] arrSubDirs = System.IO.Directory.GetDirectories(currItem.Path);
                        foreach (string subDir in arrSubDirs)
                        {
                            StrgItem subItem = new StrgItem(currItem, subDir, true);

                            DlgtOpenDirectory(subItem);
                            // Each subfolder is opened and closed at once, so it shows as an empty
                            // folder and its contents are never read.
                            DlgtCloseDirectory(subItem);
                        }

                        //loop current directory's files
                        string[] arrFiles = System.IO.Directory.GetFiles(currItem.Path);
                        foreach (string file in arrFiles)
                        {
                            DlgtProcessFile(new StrgItem(currItem, file, false));
                        }
                    }

                    //post-scanning -- closing the directories
                    foreach (StrgItem openFolder in lstOpenFolders)
                    {
                        // Closes follow the order in which the chain's folders were opened, root
                        // first.
                        DlgtCloseDirectory(openFolder);
                    }
                }
            }
        }
        #endregion

        #region Build full tree

        internal void BuildFullTree(StrgItem parent, string path, bool bDir)
        {
            if (!string.IsNullOrEmpty(path))
            {
                // Lowered again at the end, so after the call Depth holds the value it had before.
                Depth++;

                StrgItem item = new StrgItem(parent, path, bDir);

                if (parent != null)
                {
                    // The item is linked even when the path does not exist; in that case no
                    // callback fires for it.
                    parent.Children.Add(item);
                }

                if (bDir)
                {
                    if (System.IO.Directory.Exists(path))
                    {
                        if (DlgtOpenDirectory != null)
                        {
                            DlgtOpenDirectory(item);
                        }

                        // A folder whose listing fails still gets its open and close callbacks,
                        // with nothing between them.
                        string[] dirs = null;
                        try
                        {
                            dirs = System.IO.Directory.GetDirectories(path);
                        }
                        catch (Exception)
                        {
                        }

                        if (dirs != null && dirs.Length > 0)
                        {
                            foreach (string subDir in dirs)
                            {
                                // Subfolders are recursed before files, and each subtree is closed
                                // before its next sibling starts.
                                BuildFullTree(item, subDir, true);
                            }
                        }

                        string[] files = null;
                        try
                        {
                            files = System.IO.Directory.GetFiles(path);
                        }
                        catch (Exception)
                        {
                        }

                        if (files != null && files.Length > 0)
                        {
                            foreach (string subFile in files)
                            {
                                BuildFullTree(item, subFile, false);
                            }
                        }

                        if (DlgtCloseDirectory != null)
                        {
                            DlgtCloseDirectory(item);
                        }
                    }
                }
                else
                {
                    if (System.IO.File.Exists(path))
                    {
                        if (DlgtProcessFile != null)
                        {
                            DlgtProcessFile(item);
                        }
                    }
                }

                Depth--;
            }
        }
        #endregion
    }

    #endregion
}
