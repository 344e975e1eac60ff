/*
 * Caps a DDQueue at m_maxSize by removing the entry at index 0 whenever an Enqueue pushes Count
 * past the cap.
 */
using PellaRia;
using UnityEngine;

public class DDFixedQueue : DDQueue
{
    private int m_maxSize = 5;

    public DDFixedQueue(int maxSize, bool checkDuplicate)
    : base(checkDuplicate)
    {
        this.m_maxSize = maxSize;
    }

    /// <summary>
    /// This hides the base method rather than overriding it, so calls made through a DDQueue
    /// reference skip the cap.
    /// </summary>
    public new void Enqueue(object obj)
    {
        base.Enqueue(obj);

        if (base.Count > m_maxSize)
        {
            RemoveAt(0);
        }
    }
}
