/*
 * Turns the fragment from TreeBuilderHelper back into StorageItem objects whose Path holds the
 * full path, rebuilt from the names of enclosing elements. BuildDirectoryTree runs the one-level
 * walk, parses its XML, then marks every item that has children as an open folder. Parsing keeps
 * the current depth and one name per depth in fields, which the public Parse resets before each
 * run.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Linq;
using System.Linq;
using System;
using System.IO;
using System.Text;

namespace TreeBuilderLib
{
    [DataContract]
    public class StorageItem
    {
        [DataMember]
        public string Path { get; internal set; }

        [DataMember]
        public bool IsFile { get; internal set; }

        [DataMember]
        public bool IsOpenFolder { get; internal set; }

        [DataMember]
        public List<StorageItem> LstSubItem { get; internal set; }

        public StorageItem()
        {
            IsOpenFolder = false;
        }
    }

    #region TreeParser
    public class TreeParser
    {
        int depth = -1;
        Dictionary<int, string> dctPath = new Dictionary<int, string>();

        public List<StorageItem> Parse(string xml)
        {
            // Wrapping lets a fragment with several top-level elements load as one document. The
            // wrapper sits at depth 0 and adds no name to any path.
            string xmlF = string.Format("<si>{0}</si>", xml);

            dctPath.Clear();

            depth = -1;

            return Parse(XElement.Load(new MemoryStream(Encoding.Unicode.GetBytes(xmlF))));
        }

        private List<StorageItem> Parse(XElement item)
        {
            depth++;

            var path = string.Empty;

            if (depth > 0)
            {
                // Overwrites the name at this depth; deeper entries left from an earlier sibling
                // stay in the dictionary but are not joined below.
                dctPath[depth] = GetAttrValue(item, "n");

                // Builds the prefix from levels 1 to the current depth, each followed by a
                // separator, e.g. levels "C:" and "Users" give "C:\Users\".
                for (int key = 1; key <= depth; key++)
                {
                    path += dctPath[key] + Path.DirectorySeparatorChar;
                }
            }

            // Each child's Path is the prefix plus its own name, e.g. "C:\Data" under "C:". For a
            // file, the recursive Parse finds no si children and returns an empty list, not null.
            var lst = (from elem in item.Elements("si")
                       select new StorageItem
                       {
                           Path = path + GetAttrValue(elem, "n"),
                           IsFile = (GetAttrValue(elem, "f") == "y"),
                           LstSubItem = Parse(elem)
                       }).ToList();

            depth--;

            return lst;
        }

        private static string GetAttrValue(XElement elem, string attrName)
        {
            // Every si element below the wrapper needs both n and f attributes; otherwise
            // Attribute returns null and reading Value throws.
            return elem.Attribute(attrName).Value;
        }

        public static StorageItem[] BuildDirectoryTree(string rootPath)
        {
            StorageItem[] lst = null;

            TreeBuilder tb = new TreeBuilder();
            TreeBuilderHelper tbh = new TreeBuilderHelper(tb);

            TreeParser tp = new TreeParser();

            tb.BuildOneLevelTree(rootPath);

            lst = tp.Parse(tbh.Xml).ToArray();

            // rootPath must lead to something that exists; otherwise the parsed list is empty and
            // lst[0] throws.
            DetermineFullPath(lst[0], rootPath);

            return lst;
        }

        private static void DetermineFullPath(StorageItem parentItem, string parentDir)
        {
            if (parentItem.LstSubItem != null && parentItem.LstSubItem.Count > 0)
            {
                // Items with an empty list stay closed, including subfolders that were listed but
                // whose contents were never read.
                parentItem.IsOpenFolder = true;

                for (int idx = 0; idx < parentItem.LstSubItem.Count; idx++)
                {
                    var item = parentItem.LstSubItem[idx];
                    DetermineFullPath(item, item.Path);
                }
            }
        }
    }
    #endregion
}
