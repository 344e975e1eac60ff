using System.Collections;

namespace PellaRia
{
    /// <summary>
    /// First-in first-out list of objects; with checkDuplicate an object already queued is not
    /// queued again.
    /// </summary>
    public class DDQueue
    {
        private ArrayList m_list = new ArrayList();
        private bool m_checkDuplicate;

        public DDQueue(bool checkDuplicate)
        {
            m_checkDuplicate = checkDuplicate;
        }

        public int Count { get { return m_list.Count; } }

        public void Enqueue(object obj)
        {
            if (m_checkDuplicate && m_list.Contains(obj))
                return;

            m_list.Add(obj);
        }

        /// <summary>
        /// Index 0 is the oldest entry.
        /// </summary>
        public void RemoveAt(int index)
        {
            m_list.RemoveAt(index);
        }

        public bool Contains(object obj)
        {
            return m_list.Contains(obj);
        }
    }
}
