/*
 * Builds a tree of theme nodes from a UiObject tree. The constructor translates each object's
 * string Id to a numeric ID through the StringTable and builds a ThemeElement when the source has
 * an element. It then recurses into every child. Children are keyed by their untranslated Id, so
 * lookups through the indexer or ChildObjects use the original string, not ID.
 */
using System;
using System.Collections.Generic;
using SolsaVio.Xml;

namespace SolsaVio
{
    /// <summary>
    /// 表示一个控件。
    /// </summary>
    [Serializable]
    public class ThemeObject
    {
        private ushort _id;
        private ThemeElement _theme;
        private Dictionary<string, ThemeObject> _childObjects;

        /// <summary>
        /// ID。注意，此值和<see cref="UiObject.Id"/>不同（由<see cref="StringTable"/>转换而来）。
        /// </summary>
        public ushort ID { get { return _id; } set { _id = value; } }
        /// <summary>
        /// 获取/设置<see cref="ThemeElement"/>。
        /// </summary>
        public ThemeElement Theme { get { return _theme; } set { _theme = value; } }
        /// <summary>
        /// 子控件集合。注意，键值是原始ID，请不要使用<see cref="ID"/>来搜索。
        /// </summary>
        public Dictionary<string, ThemeObject> ChildObjects
        {
            get
            {
                // The dictionary is created lazily, so a node built from a source with no children
                // keeps a null field until this getter is first used.
                if (_childObjects == null)
                {
                    _childObjects = new Dictionary<string, ThemeObject>();
                }
                return _childObjects;
            }
        }

        /// <summary>
        /// 使用<see cref="UiObject"/>和<see cref="StringTable"/>初始化对象。
        /// </summary>
        /// <param name="obj"><see cref="UiObject"/>。</param>
        /// <param name="st"><see cref="StringTable"/>。</param>
        public ThemeObject(UiObject obj, StringTable st)
        {
            // The same StringTable instance is passed down the recursion, so every node in the
            // tree is translated with one mapping.
            _id = st.Translate(obj.Id);
            if (obj.Element != null) { _theme = ThemeElement.Create(obj.Element, st); }

            if(obj.ChildObjects.Count > 0)
            {
                _childObjects = new Dictionary<string, ThemeObject>();
                foreach (UiObject child in obj.ChildObjects)
                {
                    // Assigning through the indexer means two children with the same Id do not
                    // throw; the later one replaces the earlier.
                    _childObjects[child.Id] = new ThemeObject(child, st);
                }
            }
        }

        /// <summary>
        /// 根据子控件的原始ID来获取<see cref="ThemeObject"/>。
        /// </summary>
        /// <param name="childID">子控件的原始ID。</param>
        /// <returns>与指定的键关联的<see cref="ThemeObject"/>；找不到时返回 null。</returns>
        public ThemeObject this[string childID]
        {
            get
            {
                // This reads the field rather than ChildObjects, so a lookup never allocates an
                // empty dictionary.
                if (_childObjects == null) { return null; }
                ThemeObject v = null;
                if (_childObjects.TryGetValue(childID, out v))
                {
                    return v;
                }
                return null;
            }
        }
    } // ThemeObject
} // namespace SolsaVio
