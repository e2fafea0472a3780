/*
 * Stores a single float value on its GameObject, with no behaviour.
 */
using UnityEngine;

public class BubbleController : MonoBehaviour
{
    public float value;
}
