/*
 * Three sprite renderers: a hint's two input animals and its result.
 */
using UnityEngine;

public class MatchingHintObject : DisplayBase {
    public SpriteRenderer animal1, animal2, result;
}
