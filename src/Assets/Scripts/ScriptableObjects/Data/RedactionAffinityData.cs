/*
 * Pairs a RedactionData with an affinity that the constructor turns into a band index: the value
 * is divided by 50 and floored.
 */
using UnityEngine;

[System.Serializable]
public class RedactionAffinityData
{
	public RedactionData redaction;

	public float affinity;

	public RedactionAffinityData(RedactionData redaction, float affinity)
	{
		this.redaction = redaction;
		this.affinity = affinity;
		crunchAffinityValue();
	}

	private void crunchAffinityValue()
	{
		// Mathf.FloorToInt rounds toward negative infinity, so 75 becomes 1, 120 becomes 2, and
		// -25 becomes -1.
		affinity = Mathf.FloorToInt(affinity / 50);
	}
}
