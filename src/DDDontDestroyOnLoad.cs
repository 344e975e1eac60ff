/*
 * Keeps its GameObject alive across scene loads by flagging it in Awake.
 */
using UnityEngine;

public class DDDontDestroyOnLoad : MonoBehaviour 
{
	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}
}
