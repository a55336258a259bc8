/*
 * A growable list of object references that implements the IList interfaces with a plain array and
 * a count. Add, Insert and RemoveAt copy and shift entries so that items always fill slots 0 to
 * Count-1. The array grows by 8 slots whenever it is full. Contains, IndexOf, CopyTo and the
 * enumerator walk only those first Count slots, and searches compare by reference.
 */
using System;
using System.Collections;

namespace SolsaVio
{
    /// <summary>
    /// 对象列表
    /// </summary>
    public class ObjectCollection : IList, ICollection, IEnumerable
    {
        /// <summary>
        /// The array starts with room for 8 items, and m_Count is how many of the leading slots are
        /// in use.
        /// </summary>
        object[] m_Contents = new object[8];
        private int m_Count;

        /// <summary>
        /// Initializes a new instance of ObjectCollection class.
        /// </summary>
        public ObjectCollection()
        {
        }

        /// <summary>
        /// 添加一个对象到对象列表
        /// </summary>
        /// <param name="value">要添加到列表的对象</param>
        /// <returns>对象列表中的小标</returns>
        public int Add(object value)
        {
            // When the array is full, a copy 8 slots larger replaces it. With 8 items, the ninth
            // Add moves them into a 16-slot array, stores the new value at slot 8 and returns 8.
            if (m_Count == m_Contents.Length)
            {
                object[] objArray = new object[m_Contents.Length + 8];
                Array.Copy(m_Contents, objArray, m_Contents.Length);
                Array.Clear(m_Contents, 0, m_Contents.Length);
                m_Contents = objArray;
            }
            if (m_Count < m_Contents.Length)
            {
                m_Contents[m_Count] = value;
                this.m_Count += 1;
                return (this.m_Count - 1);
            }
            return -1;
        }

        /// <summary>
        /// 清空对象列表
        /// </summary>
        public void Clear()
        {
            // Only the count is reset. Capacity stays at its grown size, and later Adds write from
            // slot 0 again.
            this.m_Count = 0;
        }

        /// <summary>
        /// 确定某个对象是否在对象列表中
        /// </summary>
        /// <param name="value">目标对象</param>
        /// <returns></returns>
        public bool Contains(object value)
        {
            bool flag = false;
            for (int i = 0; i < this.Count; i++)
            {
                // Using == on object operands compares references, so two separately boxed copies
                // of the same number do not match.
                if (this.m_Contents[i] == value)
                {
                    flag = true;
                    break;
                }
            }
            return flag;
        }

        /// <summary>
        /// 确定对象列表中某个对象的索引
        /// </summary>
        /// <param name="value">目标对象</param>
        /// <returns>目标对象的索引</returns>
        public int IndexOf(object value)
        {
            int index = -1;
            for (int i = 0; i < this.Count; i++)
            {
                if (this.m_Contents[i] == value)
                {
                    index = i;
                    break;
                }
            }
            return index;
        }

        /// <summary>
        /// 将一个对象插入对象列表中
        /// </summary>
        /// <param name="index">插入位置的索引</param>
        /// <param name="value">要插入的对象</param>
        public void Insert(int index, object value)
        {
            // Insert only acts when 0 <= index < Count, and grows the array first when it is full.
            // It never appends at Count. Otherwise the call does nothing.
            if ((index < this.Count) && (index >= 0))
            {
                // Growth comes before the shift because the shift writes one slot past the old
                // last item.
                if (this.m_Count == this.m_Contents.Length)
                {
                    object[] objArray = new object[m_Contents.Length + 8];
                    Array.Copy(m_Contents, objArray, m_Contents.Length);
                    m_Contents = objArray;
                }
                // Count rises first so the loop starts at the new last slot. For [a,b,c] and
                // Insert(1,x), slot 3 gets c, slot 2 gets b, then slot 1 gets x, giving [a,x,b,c].
                this.m_Count++;
                for (int i = this.Count - 1; i > index; i--)
                {
                    this.m_Contents[i] = this.m_Contents[i - 1];
                }
                this.m_Contents[index] = value;
            }
        }

        public bool IsFixedSize
        {
            get
            {
                return true;
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// 从对象列表中移除指定的对象
        /// </summary>
        /// <param name="value">要删除的对象</param>
        public void Remove(object value)
        {
            // A missing value gives -1, which RemoveAt ignores, so removing an absent value does
            // nothing. Only the first match is removed.
            this.RemoveAt(this.IndexOf(value));
        }

        /// <summary>
        /// 从对象列表中移除指定索引的对象
        /// </summary>
        /// <param name="index">要删除的对象的索引值</param>
        public void RemoveAt(int index)
        {
            if ((index >= 0) && (index < this.Count))
            {
                // Later items shift left by one over the removed slot, so RemoveAt(1) on [a,b,c,d]
                // gives [a,c,d] with Count 3.
                for (int i = index; i < (this.Count - 1); i++)
                {
                    this.m_Contents[i] = this.m_Contents[i + 1];
                }
                this.m_Count--;
            }
        }

        /// <summary>
        /// 对象列表索引器,通过索引值获取或设置列表元素
        /// </summary>
        public object this[int index]
        {
            get
            {
                // Reads and writes go straight to the backing array, so the only bounds check is
                // the array's own, against capacity rather than Count.
                return this.m_Contents[index];
            }
            set
            {
                this.m_Contents[index] = value;
            }
        }

        /// <summary>
        /// 将对象列表中的对象拷贝到指定的数组中
        /// </summary>
        /// <param name="array">目标数组</param>
        /// <param name="index">目标数组开始覆盖的索引值</param>
        public void CopyTo(Array array, int index)
        {
            int n = index;
            for (int i = 0; i < this.Count; i++)
            {
                // Count items are written starting at index. SetValue throws if the target array
                // is too short or its element type does not fit.
                array.SetValue(this.m_Contents[i], n);
                n++;
            }
        }

        /// <summary>
        /// 获取对象列表中实际包含的的对象数
        /// </summary>
        public int Count
        {
            get
            {
                return this.m_Count;
            }
        }

        public bool IsSynchronized
        {
            get
            {
                return false;
            }
        }

        public object SyncRoot
        {
            get
            {
                return this;
            }
        }

        /// <summary>
        /// 返回循环访问集合的枚举数
        /// </summary>
        /// <returns>循环访问集合的枚举数</returns>
        public IEnumerator GetEnumerator()
        {
            // Count is read on every step, so adding or removing items during enumeration changes
            // what is yielded.
            for (int i = 0; i < this.Count; i++)
            {
                yield return this.m_Contents[i];
            }
        }
    }
}
