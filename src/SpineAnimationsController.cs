/*
 * Plays Spine animations on a SkeletonAnimation through a SpineTrack wrapper for each track index.
 * GetTrack creates a wrapper on first use and caches it. Every play or clear call hands the
 * resulting TrackEntry to that wrapper, so its stored time scale carries over. The AddRef
 * overloads build SpineAni values and take track indices from a running counter unless an index is
 * given.
 */
using Spine;
using Spine.Unity;
using System.Collections.Generic;
using UnityEngine;

public class SpineAnimationsController
{
    public SkeletonAnimation skeletonAnimation;
    /// <summary>
    /// Next track index for AddRef calls without an index. The explicit-index overloads set it to
    /// that index plus one, so AddRef(a, 3) followed by AddRef(b) puts b on track 4.
    /// </summary>
    int aniInd;

    public TrackEntry trackableEntry;
    Dictionary<int, SpineTrack> tracks = new Dictionary<int, SpineTrack>();
    public SpineAnimationsController(SkeletonAnimation skeleton)
    {
        skeletonAnimation = skeleton;
        aniInd = 0;
    }

    public SpineTrack GetTrack(int ind)
	{
        if (tracks.TryGetValue(ind, out SpineTrack tr))
		{
            return tr;
        }
        else
		{
            tr = new SpineTrack(ind);
            // A new wrapper gets an empty entry at once, because SpineTrack.setAnimation writes
            // TimeScale to the entry it holds.
            tr.setAnimation(skeletonAnimation.AnimationState.AddEmptyAnimation(ind, 0f, 0f));
            tracks.Add(ind, tr);
            return tr;
        }
	}
    public TrackEntry AddToPlaySequence(SpineAni ani, bool loop = false, float delay = 0f)
    {
        SpineTrack tr = GetTrack(ani.ind);
        // Queues the animation after whatever the track is already playing, starting after the
        // given delay.
        var trackEntry = skeletonAnimation.AnimationState.AddAnimation(tr.index, ani.refAni, loop, delay);
        tr.setAnimation(trackEntry);
        return trackEntry;
    }
    public void TrackEntry(TrackEntry _entry)
	{
        trackableEntry = _entry;
	}

    public void PlayAniFromRef(AnimationReferenceAsset ani, bool loop = false)
    {
    }

    public TrackEntry PlayAni(SpineAni ani, bool loop = false)
    {
        SpineTrack tr = GetTrack(ani.ind);
        var trackEntry = skeletonAnimation.AnimationState.SetAnimation(ani.ind, ani.refAni, loop);
        tr.setAnimation(trackEntry);
        return trackEntry;
        
    }

    public void PlayRandomAni(List<SpineAni> anis, bool loop = false)
    {
        // UnityEngine.Random with ints excludes the upper bound, so every element can be picked.
        // An empty list throws at anis[0].
        int index = Random.Range(0, anis.Count);
        SpineAni ani = anis[index];
        SpineTrack tr = GetTrack(ani.ind);
        var trackEntry = skeletonAnimation.AnimationState.SetAnimation(ani.ind, ani.refAni, loop);
        tr.setAnimation(trackEntry);
    }

    public void ClearTrack(SpineTrack track)
    {
        skeletonAnimation.AnimationState.ClearTrack(track.index);
        track.setAnimation(skeletonAnimation.AnimationState.AddEmptyAnimation(track.index, 0F, 0F));
    }

    public void ResetTrack(SpineTrack track)
	{
        skeletonAnimation.AnimationState.ClearTrack(track.index);
        // Returning to the setup pose and updating once makes the cleared bones show their default
        // pose instead of the last animated frame. The empty entry then gives the wrapper an entry
        // to hold again.
        skeletonAnimation.skeleton.SetToSetupPose();
        skeletonAnimation.Update(Time.deltaTime);
        track.setAnimation(skeletonAnimation.AnimationState.AddEmptyAnimation(track.index, 0F, 0F));
    }




    public void RemoveAnimation(SpineAni animation)
	{
        
        skeletonAnimation.AnimationState.ClearTrack(animation.ind);
        SpineTrack tr = GetTrack(animation.ind);
        skeletonAnimation.skeleton.SetToSetupPose();        
        skeletonAnimation.Update(Time.deltaTime);
        tr.setAnimation(skeletonAnimation.AnimationState.AddEmptyAnimation(tr.index, 0F, 0F));
    }

    public SpineAni AddRef(AnimationReferenceAsset refAni)
	{        
        SpineAni ani = new SpineAni(refAni, aniInd);
        aniInd++;
        return ani;
	}
    public SpineAni AddRef(AnimationReferenceAsset refAni, int _trackInd)
    {
        aniInd = _trackInd + 1;
        SpineAni ani = new SpineAni(refAni, _trackInd);
        return ani;
    }
    public SpineAni AddRef(string refAni, int _trackInd)
    {
        aniInd = _trackInd + 1;
        SpineAni ani = new SpineAni(refAni, _trackInd);
        return ani;
    }
    public List<SpineAni> AddRef(List<AnimationReferenceAsset> refAnis, int _trackInd)
    {
        List<SpineAni> anis = new List<SpineAni>();
        foreach (var a in refAnis)
		{
            anis.Add(new SpineAni(a, _trackInd));
        }
        aniInd = _trackInd + 1;
        return anis;
    }
}
