/*
 * Shows a gain or loss as a label plus a burst of bubbles that fly to a target. popBubbles splits
 * the absolute value across bubble objects, each carrying its share with the sign restored. Each
 * bubble is animated by a DOTween sequence: a random wait, a burst to a random point on a circle
 * around this object, another wait, a flight to targetPosition, then destruction. The label
 * punches and fades through a single reusable sequence.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;
using VerticalSys;

public class GainBubblesController : MonoBehaviour
{
    [Header("Refs")]
    public GameObject bubblePrefabPositive;
    public GameObject bubblePrefabNegative;
    public Material positiveMat;
    public Material negativeMat;
    public Transform rootBubbles;
    public TextMeshProUGUI gainText;
    public Transform targetPosition;
    public GameFloat influencedVal;
    [Header("Params")]
    public float valuePerBubble = 5f;
    public int maxBubbleCount = -1;
    public Vector2 burstRange;
    public float burstSpeed;
    public Ease burstEase;
    public float burstMaxDelay;
    public float flyMaxDelay;
    public float flySpeed;
    public Ease flyEase;
    public float textPunchTime = .5f;
    public float textFadeTime = 2f;
    public Ease textFadeEase;
    private Sequence textSequence;

    [ContextMenu("Test")]
    public void test(){
        popBubbles(100);
    }

    public void popBubbles(float totalValue)
    {
        GameObject prefab = bubblePrefabPositive;
        Material mat = positiveMat;
        float newValuePerBubble = valuePerBubble;
        bool isNegative = (totalValue < 0);
        gainText.text = VerticUtils.plusOrMinusStringValue((int)totalValue);
        if(isNegative)
        {
            prefab = bubblePrefabNegative;
            mat = negativeMat;
            totalValue = Mathf.Abs(totalValue);
        }
        gainText.fontMaterial = mat;
        // Example: 100 at 5 per bubble makes 20 bubbles. With maxBubbleCount 8 the count drops to
        // 8 and each bubble carries ceil(100 / 8) = 13; the remaining total caps the last one, so
        // seven bubbles get 13 and the eighth gets 9, summing to 100.
        int valueCount = Mathf.CeilToInt(totalValue / valuePerBubble);
        if (maxBubbleCount > 0) { 
            valueCount = Mathf.Min(maxBubbleCount, valueCount);
            newValuePerBubble = Mathf.CeilToInt(totalValue / valueCount);
        }
        float totalValueLeft = totalValue;
        for (int i = 0; i < valueCount; i++) {
            GameObject bubble = Instantiate(prefab);
            bubble.transform.SetParent(rootBubbles, false);
            BubbleController newBubbleController = bubble.GetComponent<BubbleController>();
            newBubbleController.value = Mathf.Min(newValuePerBubble, totalValueLeft);
            totalValueLeft = Mathf.Clamp(totalValueLeft - newValuePerBubble, 0, totalValue);
            // Shares are computed on the absolute amount and negated per bubble for a loss.
            if(isNegative) { 
                newBubbleController.value = -newBubbleController.value;
            }
            Vector3 target = randomCircle(transform.position, Random.Range(burstRange.x, burstRange.y));
            Sequence mySequence = DOTween.Sequence();
            // DOMove's second argument is a duration in seconds, so burstSpeed and flySpeed set
            // how long each leg takes.
            mySequence.AppendInterval(Random.value * burstMaxDelay)
                .Append(bubble.transform.DOMove(target, burstSpeed)
                .SetEase(burstEase))
                .AppendInterval(Random.value * flyMaxDelay)
                .Append(bubble.transform.DOMove(targetPosition.position, flySpeed)
                .SetEase(flyEase))
                .OnComplete(() => onCompleteBubble(newBubbleController));
        }

        if(textSequence == null) { 
            textSequence = DOTween.Sequence();
            textSequence
                .Append(
                gainText.transform.DOPunchScale(Vector3.one, textPunchTime)
                )
                .Append(
                gainText.DOFade(0, textFadeTime)
                .SetEase(textFadeEase)
                );
            // Kept alive after it completes, so later calls can Restart it instead of building a
            // new sequence.
            textSequence.SetAutoKill(false);
        }else{
            textSequence.Restart();
        }

        AudioManager.Instance.playByName("BubblesPop");
    }

    private void onCompleteBubble(BubbleController bubble)
    {
        Destroy(bubble.gameObject);
    }

    /// <summary>
    /// Angle 0 points along +y because x uses sine and y uses cosine. Radius 2 at 90° from the
    /// origin gives (2, 0, 0), and z stays at the center's value.
    /// </summary>
    private Vector3 randomCircle(Vector3 center, float radius)
    {
        float ang = Random.value * 360;
        Vector3 pos;
        pos.x = center.x + radius * Mathf.Sin(ang * Mathf.Deg2Rad);
        pos.y = center.y + radius * Mathf.Cos(ang * Mathf.Deg2Rad);
        pos.z = center.z;
        return pos;
    }
}
