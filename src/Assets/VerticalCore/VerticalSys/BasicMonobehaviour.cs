/*
 * An empty MonoBehaviour base class that adds no members.
 */
using UnityEngine;

namespace VerticalSys
{
    public class BasicMonobehaviour : MonoBehaviour { }
}
