/*
 * Serializable min and max pair whose Random property returns an integer from m_Min up to, but not
 * including, m_Max.
 */
using UnityEngine;

[System.Serializable]
public class IntRange
{
	public IntRange (int min, int max)
	{
		m_Min = min;
		m_Max = max;
	}

	public int Random
	{
		get
		{
			return UnityEngine.Random.Range(m_Min, m_Max);
		}
	}


	public int m_Min;
	public int m_Max;
}
