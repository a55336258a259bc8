/*
 * Turns the resource definitions in a theme folder's res.fct into System.Drawing colors, fonts,
 * images and icons. Load must run first, because it stores the folder and maps each translated id
 * to its type and value. Each getter checks the weak cache, then the directory, confirms the type
 * and builds the object. A collected object is simply rebuilt on the next request.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SolsaVio.Xml;

namespace SolsaVio
{
    /// <summary>
    /// ThemeResources クラスです．
    /// </summary>
    [Serializable]
    public class ThemeResources
    {

        /// <summary>
        /// Builds the object for one definition by its Type and caches it under the rid argument.
        /// Every failure, including an unknown type, is caught and traced, so the method never
        /// throws and leaves the cache unchanged.
        /// </summary>
        private void TryLoadResource(ushort rid, Res res)
        {
            try
            {
                switch (res.Type)
                {
                    case "color":
                        // The value is read as ARGB hex. For example, FF0000FF parses to
                        // -16776961, which gives alpha 255 and blue 255. A six-digit value such as
                        // FF0000 gives alpha 0, a fully transparent color.
                        System.Drawing.Color color = System.Drawing.Color.FromArgb(int.Parse(res.Value, System.Globalization.NumberStyles.HexNumber));
                        this._resCache[rid] = new WeakReference(color);
                        break;
                    case "font":
                        {
                            // Expects name;size;style, for example Arial;9.5;Bold. Fewer than
                            // three parts throws IndexOutOfRangeException, and the size is parsed
                            // with the current culture.
                            string[] fontParts = res.Value.Split(';');
                            System.Drawing.FontStyle style = (System.Drawing.FontStyle)Enum.Parse(typeof(System.Drawing.FontStyle), fontParts[2]);
                            System.Drawing.Font font = new System.Drawing.Font(fontParts[0], float.Parse(fontParts[1]), style);
                            this._resCache[rid] = new WeakReference(font);
                        }
                        break;
                    case "image":
                        {
                            System.Drawing.Image image = System.Drawing.Image.FromFile(Path.Combine(this._path, res.Value));
                            this._resCache[rid] = new WeakReference(image);
                        }
                        break;
                    case "icon":
                        {
                            System.Drawing.Icon icon = new System.Drawing.Icon(Path.Combine(this._path, res.Value));
                            this._resCache[rid] = new WeakReference(icon);
                        }
                        break;
                    default:
                        throw new ApplicationException(
                            string.Format("Invalid resource : {0} {1} {2}", res.Rid, res.Type, res.Value)
                            );
                }

            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.TraceWarning(ex.ToString());
            }
        }

        string _path = string.Empty;
        /// <summary>
        /// Maps each resource id to a two-element array: index 0 holds the type name and index 1
        /// holds the raw value.
        /// </summary>
        Dictionary<ushort, string[]> _resDir = new Dictionary<ushort, string[]>();
        [NonSerialized]
        Dictionary<ushort, WeakReference> _resCache = new Dictionary<ushort, WeakReference>();

        #region Loader Methods
        /// <summary>
        /// ロードします．
        /// </summary>
        /// <param name="path">フォルダパス．</param>
        public void Load(string path, StringTable st)
        {
            this._path = path;
            path = Path.Combine(path, "res.fct");
            FlaThemeResources flares = new FlaThemeResources();
            using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                flares.Load(fs);
            }
            foreach (Res res in flares.Group.Ress)
            {
                // Ids are translated through the string table before they are used as keys. If two
                // entries translate to the same id, the later one silently replaces the earlier.
                ushort rid = st.Translate(res.Rid);
                this._resDir[rid] = new string[] { res.Type, res.Value };
            }
        }
        #endregion

        /// <summary>
        /// 色の結果を返します．
        /// </summary>
        /// <param name="rid">RID を指定します．</param>
        /// <returns>色の結果．</returns>
        #region Getter Methods
        public System.Drawing.Color GetColor(ushort rid)
        {
            // Color is a struct, so the cache holds a boxed copy that may be collected at any
            // time. The is test handles a dead entry. An unknown id or a non-color definition
            // returns Color.Empty, while a malformed value throws.
            WeakReference weak = null;
            object target = null;
            if (this._resCache.TryGetValue(rid, out weak) && (target = weak.Target) is System.Drawing.Color)
            {
                return (System.Drawing.Color)target;
            }
            string[] resDefine = null;
            if (!this._resDir.TryGetValue(rid, out resDefine) ||
                resDefine[0] != "color")
            {
                return System.Drawing.Color.Empty;
            }
            System.Drawing.Color color = System.Drawing.Color.FromArgb(int.Parse(resDefine[1], System.Globalization.NumberStyles.HexNumber));
            this._resCache[rid] = new WeakReference(color);
            return color;
        }

        /// <summary>
        /// フォントを取得します．
        /// </summary>
        /// <param name="rid">RID を指定します．</param>
        /// <returns>フォント．</returns>
        public System.Drawing.Font GetFont(ushort rid)
        {
            WeakReference weak = null;
            // Every caller gets the same Font while it is alive, so disposing it in one place
            // affects the others. An unknown id returns null, and a malformed value throws.
            if (this._resCache.TryGetValue(rid, out weak) && weak.IsAlive)
            {
                return weak.Target as System.Drawing.Font;
            }
            string[] resDefine = null;
            if (!this._resDir.TryGetValue(rid, out resDefine) ||
                resDefine[0] != "font")
            {
                return null;
            }
            string[] fontParts = resDefine[1].Split(';');
            System.Drawing.FontStyle style = (System.Drawing.FontStyle)Enum.Parse(typeof(System.Drawing.FontStyle), fontParts[2]);
            System.Drawing.Font font = new System.Drawing.Font(fontParts[0], float.Parse(fontParts[1]), style);
            this._resCache[rid] = new WeakReference(font);
            return font;
        }

        /// <summary>
        /// イメージを取得します．
        /// </summary>
        /// <param name="rid">RID を指定します．</param>
        /// <returns>イメージ．</returns>
        public System.Drawing.Image GetImage(ushort rid)
        {
            WeakReference weak = null;
            if (this._resCache.TryGetValue(rid, out weak) && weak.IsAlive)
            {
                return weak.Target as System.Drawing.Image;
            }
            string[] resDefine = null;
            if (!this._resDir.TryGetValue(rid, out resDefine) ||
                resDefine[0] != "image")
            {
                return null;
            }
            // A failed load is traced and returns null without caching, so the next call tries the
            // file again.
            try
            {
                System.Drawing.Image image = System.Drawing.Image.FromFile(Path.Combine(this._path, resDefine[1]));
                this._resCache[rid] = new WeakReference(image);
                return image;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.TraceWarning(ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// アイコンを取得します．
        /// </summary>
        /// <param name="rid">RID を指定します．</param>
        /// <returns>アイコン．</returns>
        public System.Drawing.Icon GetIcon(ushort rid)
        {
            WeakReference weak = null;
            if (this._resCache.TryGetValue(rid, out weak) && weak.IsAlive)
            {
                return weak.Target as System.Drawing.Icon;
            }

            string[] resDefine = null;
            if (!this._resDir.TryGetValue(rid, out resDefine) ||
                resDefine[0] != "icon")
            {
                return null;
            }
            // As in GetImage, a failed load returns null and is retried on the next call.
            try
            {
                System.Drawing.Icon icon = new System.Drawing.Icon(Path.Combine(this._path, resDefine[1]));
                this._resCache[rid] = new WeakReference(icon);
                return icon;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.TraceWarning(ex.ToString());
                return null;
            }
        }
        #endregion
    }
}
