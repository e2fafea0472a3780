/*
 * Asset pairing a cursor texture with its hotspot offset.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Scriptables/CursorId")]
public class CursorId : ScriptableObject
{
    public Texture2D cursorTexture;
    public Vector2 hotspotOffset;
}
