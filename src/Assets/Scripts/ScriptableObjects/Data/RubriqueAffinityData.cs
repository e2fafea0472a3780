/*
 * Pairs a RubriqueData with an affinity stored as given; the -1 to 1 Range limits only inspector
 * edits.
 */
using UnityEngine;

[System.Serializable]
public class RubriqueAffinityData
{
    public RubriqueData rubrique;
    [Range(-1f, 1f)] public float affinity;

    public RubriqueAffinityData(RubriqueData rubrique, float affinity)
    {
        this.rubrique = rubrique;
        this.affinity = affinity;
    }
}
