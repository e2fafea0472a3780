/*
 * Stores four probabilities as percentages. Each getter divides by 100 so CaracteristicsData can
 * compare against Random.value; for example, 25 becomes 0.25.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Scriptables/CaracteristicsParams")]
public class CaracteristicsParams : ScriptableObject
{
    public float isTechProba;
    public float isBuzzProba;
    public float isWrongProba;
    public float isExcluProba;

    public float getIsTechProba() { return isTechProba / 100; }
    public float getIsBuzzProba() { return isBuzzProba / 100; }
    public float getIsWrongProba() { return isWrongProba / 100; }
    public float getIsExcluProba() { return isExcluProba / 100; }
}
