/*
 * Component whose Start and Update bodies are empty, so attaching it adds no behaviour.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class HighlightObject : MonoBehaviour
{

    void Start()
    {
    }

    void Update()
    {
    }
}
