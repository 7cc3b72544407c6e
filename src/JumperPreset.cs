/*
 * Holds a startChunk and endChunk pair set in the inspector.
 */
using UnityEngine;

public class JumperPreset : MonoBehaviour
{
    public int startChunk;
    public int endChunk;
}
