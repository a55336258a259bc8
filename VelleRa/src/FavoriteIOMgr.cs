/*
 * Chooses where one user's favorites file lives and loads or saves a FavDocument there. The
 * constructor builds the path once: a per-user folder under the user data directory, or the common
 * data directory when the user name is empty. Load and save both log and swallow exceptions, so a
 * failed load yields an empty or partly filled document.
 */
using System;
using System.IO;

using VelleRa.Common;
using VelleRa.Base;

namespace VelleRa
{
    public class FavoriteIOMgr
    {
        private string _userName = string.Empty;
        private string _favFilePath = string.Empty;

        public FavoriteIOMgr( string uName)
        {
            _userName = uName;
            if (!string.IsNullOrEmpty(_userName))
            {
                _favFilePath = Path.Combine(ClientStaticDefine.UserDataDirectory, _userName);
                _favFilePath = Path.Combine(_favFilePath, "favorites.date");
            }
            else
            {
                _favFilePath = Path.Combine(ClientStaticDefine.CommonUserDataDirectory, "favorites.date");
            }
        }

        public FavDocument LoadFavDocument()
        {
            FavDocument favDoc = new FavDocument();
            try
            {
                // Existence is tested on the path built in the constructor, while the stream comes
                // from FileUtil using the file name and the user name.
                if (File.Exists(_favFilePath))
                {
                    using (Stream read = FileUtil.GetDataFile("favorites.date", _userName))
                    {
                        favDoc.LoadDocument(read);
                    }
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }

            return favDoc;
        }

        public void SaveFavDocument(FavDocument favDoc)
        {
            try
            {
                using (Stream write = FileUtil.SaveDataFile("favorites.date", _userName))
                {
                    favDoc.Save(write);
                }
            }
            catch (Exception ex)
            {
                BrinovikTrace.Error(ex.ToString());
            }
        }
    }
}
