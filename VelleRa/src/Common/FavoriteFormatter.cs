/*
 * Converts between the favorites tree and a folder of Internet shortcut files. Import walks a
 * directory recursively, turning each subdirectory into a folder item and each *.url file into a
 * file item that holds the text after "URL=". Export does the reverse: folder items become
 * subdirectories, and file items become two-line .url files. All members are static and keep no
 * state. Only the document-level import catches and logs exceptions; the other public entry points
 * let them propagate.
 */
using System;
using System.IO;

using VelleRa.Base;

namespace VelleRa.Common
{
    public class FavoriteFormatter
    {
		/// <summary>
		/// Builds a folder item named after the directory. Every subdirectory is appended
		/// recursively before the directory's *.url files, so children come folders-first.
		/// CreateDate is stamped with the local time after all children are in.
		/// </summary>
		private static FavItem ImportFavItemFromDirectory( DirectoryInfo dirInfo)
		{
            FavItem newItem = new FavItem(dirInfo.Name, FavItemType.kFolder);

			DirectoryInfo[] dInfos = dirInfo.GetDirectories();
			foreach( DirectoryInfo info in dInfos)
			{
				FavItem item = ImportFavItemFromDirectory( info);
                newItem.AppendChild(item);
			}

			FileInfo[] fInfos = dirInfo.GetFiles("*.url");
			foreach( FileInfo info in fInfos)
			{
				FavItem item = ImportFavItemtFromUrlFile( info);
                newItem.AppendChild(item);
			}

            newItem.CreateDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            return newItem;
		}

		/// <summary>
		/// Returns a file item for the first line that begins with "URL=", or null when the file
		/// has no such line.
		/// </summary>
		private static FavItem ImportFavItemtFromUrlFile( FileInfo fInfo)
		{
			FavItem newItem = null;
			string strDef = "URL=";
			string itemName = fInfo.Name;

			// Drops the four-character extension, so "News.url" becomes "News".
			itemName = itemName.Substring( 0, itemName.Length - 4);

			using( StreamReader reader = fInfo.OpenText())
			{
				string str = string.Empty;
				
				// The first line is skipped unread. Export writes the [InternetShortcut] header
				// there, so a URL= entry on that line would not be found.
				reader.ReadLine();
				
				while( -1 != reader.Peek())
				{
					str = reader.ReadLine();
					// IndexOf returning 0 means the line starts with "URL=". Substring(4) keeps
					// the rest, so "URL=abc" gives "abc".
					if( 0 == str.IndexOf( strDef))
					{
						newItem = new FavItem( itemName, FavItemType.kFile);
						newItem.Url = str.Substring(4);
                        newItem.CreateDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
						break;
					}
				}

				reader.Close();
			}
			return newItem;
		}

        /// <summary>
        /// A folder becomes a subdirectory, and its children are written into it recursively. A
        /// file becomes &lt;Name&gt;.url with the header and URL= lines that the importer reads
        /// back. Items of any other type are skipped by the switch.
        /// </summary>
        private static void ExportFavDocumentToUrlFiles(FavItem item, DirectoryInfo dirInfo)
        {
            switch (item.ItemType)
            {
                case FavItemType.kFolder:
                    {
                        DirectoryInfo subDir = dirInfo.CreateSubdirectory(item.Name);
                        foreach (FavItem childItem in item.ChildItems)
                        {
                            ExportFavDocumentToUrlFiles(childItem, subDir);
                        }
                    }
                    break;
                case FavItemType.kFile:
                    {
                        string fileName = Path.Combine(dirInfo.FullName, item.Name + ".url");
                        FileInfo fInfo = new FileInfo(fileName);

                        using (StreamWriter writer = fInfo.CreateText())
                        {
                            writer.WriteLine("[InternetShortcut]");
                            writer.WriteLine("URL=" + item.Url);
                            writer.Close();
                        }
                    }
                    break;
            }
        }

		/// <summary>
		/// description : 从指定的目录生成 FavDoucment
		/// </summary>
		/// <param name="dirName">指定的目录名</param>
		/// <returns>生成的 FavDocument</returns>
		public static FavDocument ImportFavDocumentFromUrlFiles( string dirName)
		{
			return ImportFavDocumentFromUrlFiles( dirName, true);
		}

		/// <summary>
		/// Top-level subdirectories are imported only when containsChild is true, but the *.url
		/// files directly in dirName are always read. On an exception the error is logged and the
		/// document is returned with whatever was appended before the failure.
		/// </summary>
		public static FavDocument ImportFavDocumentFromUrlFiles( string dirName, bool containsChild)
		{
			FavDocument newDom = new FavDocument();
			
			try
			{
				DirectoryInfo dInfo = new DirectoryInfo( dirName);

				// import directorys
				if( containsChild)
				{
                    DirectoryInfo[] dInfos = dInfo.GetDirectories();
                    foreach (DirectoryInfo info in dInfos)
                    {
                        FavItem newItem = ImportFavItemFromDirectory(info);
                        newDom.AppendChild(newItem);
                    }
				}

                // import url files
                FileInfo[] fInfos = dInfo.GetFiles("*.url");
                foreach (FileInfo info in fInfos)
                {
                    FavItem newItem = ImportFavItemtFromUrlFile(info);
                    newDom.AppendChild(newItem);
                }
			}
			catch( Exception exce)
			{
				BrinovikTrace.Error( exce.ToString());
			}

			return newDom;
		}

		public static FavItem ImportFavItemFromDirectory(string dirName)
		{
			DirectoryInfo dInfo = new DirectoryInfo( dirName);
			return ImportFavItemFromDirectory(dInfo);
		}

		public static FavItem ImportFavItemtFromUrlFile(string fileName)
		{
			FileInfo fInfo = new FileInfo( fileName);

			// The extension test ignores case, so ".URL" is accepted. Any other extension yields
			// null without opening the file.
			if( ".url" != fInfo.Extension.ToLower())
				return null;

			return ImportFavItemtFromUrlFile(fInfo);
		}

        /// <summary>
        /// An empty srckey writes the whole document into a "favorites" folder under path.
        /// Otherwise the item found by srckey names the folder, and only its children are written
        /// into it. CreateText overwrites same-named .url files.
        /// </summary>
        public static void ExportFavDocumentToUrlFiles(FavDocument favDoc, string srckey, string path)
        {
            if (string.IsNullOrEmpty(srckey))
            {
                string favName = Path.Combine(path, "favorites");
                DirectoryInfo favInfo = new DirectoryInfo(favName);
                favInfo.Create();

                foreach (FavItem item in favDoc.ChildItems)
                {
                    ExportFavDocumentToUrlFiles( item, favInfo);
                }
            }
            else
            {
                FavItem srcItem = favDoc.Find(srckey);
                string fiName = Path.Combine(path, srcItem.Name);
                DirectoryInfo fInfo = new DirectoryInfo(fiName);
                fInfo.Create();

                foreach (FavItem item in srcItem.ChildItems)
                {
                    ExportFavDocumentToUrlFiles(item, fInfo);
                }
            }
        }
	}
}
