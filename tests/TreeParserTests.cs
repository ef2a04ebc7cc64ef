/*
 * Tests TreeParser by building a small temporary folder tree for each test and deleting it
 * afterwards. BuildDirectoryTree is expected to return a single chain of open folders from the top
 * of the path down to the target. The target's direct children are listed but not opened. Parse is
 * checked on nested XML text, where each item's path must join only its own ancestors' names.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TreeBuilderLib;
using Xunit;

namespace Tests
{
    public class TreeParserTests : IDisposable
    {
        /// <summary>
        /// A random name gives each test its own folder, and xUnit builds a new instance for each
        /// test, so the constructor and Dispose bracket every test.
        /// </summary>
        readonly string root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public TreeParserTests()
        {
            Directory.CreateDirectory(Path.Combine(root, "subA", "inner"));
            File.WriteAllText(Path.Combine(root, "subA", "inner.txt"), "");
            Directory.CreateDirectory(Path.Combine(root, "subB"));
            // The ampersand puts a character that XML must escape into a file name.
            File.WriteAllText(Path.Combine(root, "a&b.txt"), "");
            // BuildOneLevelTree takes a path's first segment relative to the current directory, which
            // MainWindowViewModel sets to the root of the path it builds.
            Directory.SetCurrentDirectory(Path.GetPathRoot(root));
        }

        public void Dispose()
        {
            // Passing true deletes the folder's files and subfolders as well, since the folder is
            // not empty.
            Directory.Delete(root, true);
        }

        // Follows the one top item down the chain of open folders to target and returns the item
        // there.
        static StorageItem WalkChain(StorageItem[] top, string target)
        {
            StorageItem item = Assert.Single(top);
            while (Path.GetFullPath(item.Path) != target)
            {
                Assert.False(item.IsFile);
                Assert.True(item.IsOpenFolder);
                // Adding the separator makes the prefix match whole segments, so a folder "sub"
                // would not pass for "subA".
                Assert.StartsWith(Path.GetFullPath(item.Path) + Path.DirectorySeparatorChar, target);
                item = Assert.Single(item.LstSubItem);
            }
            return item;
        }

        [Fact]
        public void BuildDirectoryTree_OpensTheChainAndListsTheFolder()
        {
            StorageItem item = WalkChain(TreeParser.BuildDirectoryTree(root), root);

            Assert.True(item.IsOpenFolder);
            var byPath = item.LstSubItem.ToDictionary(sub => Path.GetFullPath(sub.Path));
            // The three entries are subA, subB and a&b.txt; inner.txt sits inside subA, so it is
            // not listed here.
            Assert.Equal(3, byPath.Count);
            foreach (string name in new[] { "subA", "subB" })
            {
                StorageItem dir = byPath[Path.Combine(root, name)];
                Assert.False(dir.IsFile);
                // Child folders are not opened, so even subA, which holds a folder and a file, has
                // no subitems.
                Assert.False(dir.IsOpenFolder);
                Assert.Empty(dir.LstSubItem);
            }
            Assert.True(byPath[Path.Combine(root, "a&b.txt")].IsFile);
        }

        [Fact]
        public void BuildDirectoryTree_OfAFileEndsTheChainAtTheFile()
        {
            string file = Path.Combine(root, "subA", "inner.txt");

            StorageItem item = WalkChain(TreeParser.BuildDirectoryTree(file), file);

            Assert.True(item.IsFile);
            Assert.Empty(item.LstSubItem);
        }
    }

    // Parse works on text alone, so these cases need no folder on disk.
    public class TreeParserParseTests
    {
        static IEnumerable<StorageItem> Flatten(IEnumerable<StorageItem> items)
        {
            return items.SelectMany(item => new[] { item }.Concat(Flatten(item.LstSubItem)));
        }

        [Fact]
        public void Parse_JoinsOnlyEachItemsOwnAncestors()
        {
            // A holds B (with C) and D (with E), and G is a sibling of A; f="y" marks a file. D
            // must come out as A/D, not A/B/D.
            string xml = "<si n=\"A\" f=\"n\"><si n=\"B\" f=\"n\"><si n=\"C\" f=\"n\"/></si>"
                + "<si n=\"D\" f=\"n\"><si n=\"E\" f=\"y\"/></si></si>"
                + "<si n=\"G\" f=\"n\"><si n=\"H\" f=\"y\"/></si>";

            // The separators are normalised so the expected paths hold on any platform, and
            // Flatten lists parents before children in document order.
            var items = Flatten(new TreeParser().Parse(xml))
                .Select(item => (item.Path.Replace(Path.DirectorySeparatorChar, '/'), item.IsFile));

            Assert.Equal(new[] { ("A", false), ("A/B", false), ("A/B/C", false), ("A/D", false),
                ("A/D/E", true), ("G", false), ("G/H", true) }, items);
        }
    }
}
