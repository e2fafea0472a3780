/*
 * Rolls four independent yes/no characteristics from the percentages in a CaracteristicsParams.
 */
using UnityEngine;


[CreateAssetMenu(menuName = "Scriptables/Data/CaracteristicsData")]
public class CaracteristicsData : ScriptableObject
{
    public bool isTech;
    public bool isBuzz;
    public bool isWrong;
    public bool isExclu;

    public void assignBoolValues(CaracteristicsParams caracParams) {
        // Each flag is true when a fresh Random.value in [0, 1] is at or below its probability, so
        // 0.25 makes a flag true about a quarter of the time.
        isTech = UnityEngine.Random.value <= caracParams.getIsTechProba();
        isBuzz = UnityEngine.Random.value <= caracParams.getIsBuzzProba();
        isWrong = UnityEngine.Random.value <= caracParams.getIsWrongProba();
        isExclu = UnityEngine.Random.value <= caracParams.getIsExcluProba();
    }
}
