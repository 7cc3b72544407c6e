/*
 * Pairs a Spine animation reference or name with its track index. Building one by name leaves
 * refAni null.
 */
using Spine;
using Spine.Unity;
using UnityEngine;

public class SpineAni
{
    public AnimationReferenceAsset refAni;
    public string refAniName;
    public int ind;

	public SpineAni(AnimationReferenceAsset _refAni, int _ind)
	{
        refAni = _refAni;
        ind = _ind;
    }

    public SpineAni(string _refAni, int _ind)
    {
        refAniName = _refAni;
        ind = _ind;
    }
}
