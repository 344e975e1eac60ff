using System.Collections;

/// <summary>
/// Last-in first-out list of objects; with checkDuplicate an object already pushed is not pushed
/// again. Pop(obj) takes out a given object wherever it is.
/// </summary>
public class DDStack
{
    private ArrayList m_list = new ArrayList();
    private bool m_checkDuplicate;

    public DDStack(bool checkDuplicate)
    {
        m_checkDuplicate = checkDuplicate;
    }

    public int Count { get { return m_list.Count; } }

    public void Clear()
    {
        m_list.Clear();
    }

    public void Push(object obj)
    {
        if (m_checkDuplicate && m_list.Contains(obj))
            return;

        m_list.Add(obj);
    }

    /// <summary>
    /// Takes out the top object; null when empty.
    /// </summary>
    public object Pop()
    {
        object top = Peek();
        if (m_list.Count > 0)
            m_list.RemoveAt(m_list.Count - 1);

        return top;
    }

    public void Pop(object obj)
    {
        // The newest copy is removed first, so a repeated push comes out in stack order.
        int idx = m_list.LastIndexOf(obj);
        if (idx >= 0)
            m_list.RemoveAt(idx);
    }

    public object Peek()
    {
        return m_list.Count > 0 ? m_list[m_list.Count - 1] : null;
    }

    /// <summary>
    /// Enumerates from the top down, like System.Collections.Stack.
    /// </summary>
    public IEnumerator GetEnumerator()
    {
        for (int i = m_list.Count - 1; i >= 0; i--)
            yield return m_list[i];
    }
}
