using System.Collections.Generic;
using System.IO;

namespace TreeBuilderLib
{
    #region StrgItem class -- storage item (file or folder)

    internal class StrgItem
    {
        #region Public properties

        public string Path { get; private set; }
        public StrgItem Parent { get; set; }
        public bool IsDir { get; private set; }

        public string Name
        {
            get
            {
                // GetFileName returns empty for a root path such as "C:\" because it ends in a
                // separator.
                string name = System.IO.Path.GetFileName(Path);

                if (string.IsNullOrEmpty(name))
                {
                    //check is root case (ie C:\ , D:\ etc. on windows)
                    string rootName = System.IO.Path.GetPathRoot(Path);
                    // Removing the separators from the root leaves a name such as "C:", whatever
                    // the current directory is.
                    name = rootName.Replace(System.IO.Path.DirectorySeparatorChar.ToString(), string.Empty);
                }

                return name;
            }
        }

        public string Ext
        {
            get { return System.IO.Path.GetExtension(Path); }
        }

        #endregion

        /// <summary>
        /// Only BuildFullTree fills this list; BuildOneLevelTree leaves it empty.
        /// </summary>
        public List<StrgItem> Children = new List<StrgItem>();

        public StrgItem(StrgItem parent, string path, bool bDir)
        {
            Parent = parent;
            Path = path;
            IsDir = bDir;
        }
    }

    #endregion
}
