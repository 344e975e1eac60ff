/*
 * Hands out attack IDs from one static counter shared by all callers, starting at 1.
 */
using UnityEngine;

public class DDAttackManager
{
	protected static int m_attackId = 0;

	public static int GenerateAttackId()
	{
		m_attackId++;
		return m_attackId;
	}

}
