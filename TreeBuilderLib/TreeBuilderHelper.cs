/*
 * Turns the builder's callbacks into an XML fragment of nested si elements. Attribute n holds the
 * escaped name, f is "n" for folders and "y" for files, and id is a running number.
 */
using System;
using System.Security;
using System.Text;
namespace TreeBuilderLib
{
    #region TreeBuilderHelper class -- xml generation
    public class TreeBuilderHelper
    {
        StringBuilder sb = new StringBuilder();
        /// <summary>
        /// Shared by folders and files and never reset, so ids start at 1 and keep rising across
        /// later builds that use the same helper.
        /// </summary>
        int count = 0;

        public string Xml
        {
            get
            {
                string xml = sb.ToString();
                // Reading Xml empties the buffer, so a second read returns only the text added
                // since the first.
                sb.Remove(0, sb.Length);

                return xml;
            }
        }

        public TreeBuilderHelper(TreeBuilder tb)
        {
            tb.DlgtOpenDirectory = new TreeBuilder.OpenDirectoryDelegate(OpenDirectory);
            tb.DlgtCloseDirectory = new TreeBuilder.CloseDirectoryDelegate(CloseDirectory);
            tb.DlgtProcessFile = new TreeBuilder.ProcessFileDelegate(ProcessFile);
        }

        private void OpenDirectory(StrgItem item)
        {
            sb.AppendFormat("<si n=\"{0}\" f=\"n\" id=\"{1}\">",
                SecurityElement.Escape(item.Name), ++count);
        }

        private void CloseDirectory(StrgItem item)
        {
            sb.Append("</si>");
        }

        private void ProcessFile(StrgItem item)
        {
            try
            {
                sb.AppendFormat("<si n=\"{0}\" f=\"y\" id=\"{1}\" />",
                    SecurityElement.Escape(item.Name), ++count);
            }
            catch (Exception)
            {
            }
        }
    }
    #endregion
}
