/*
 * Gathers an animal's Spine animation assets set in the Inspector. In Init it registers each one
 * with a SpineAnimationsController built on the sibling AnimalBehaviour's skeleton and keeps the
 * returned SpineAni handles in matching fields. Init also builds the emotion and per-direction
 * pools and fetches three tracks, so Init must run before any handle, pool or picker is used. The
 * pickers then draw a random entry from those pools, either from a given list or by facing
 * direction.
 */
using UnityEngine;
using Spine.Unity;
using System.Collections.Generic;

public class AnimalAnimationsList : AnimationListBase {
	
	/// <summary>
	/// Animation assets assigned in the Inspector. Init registers each one and stores its handle in
	/// the field of the same name without the Ref suffix.
	/// </summary>
	public AnimationReferenceAsset ChewRef;
	public AnimationReferenceAsset EatRef;
	public AnimationReferenceAsset EatEndRef;
	public AnimationReferenceAsset EatStartRef;
	public AnimationReferenceAsset EyesCloseRef;
	public AnimationReferenceAsset FawnLeftRef;
	public AnimationReferenceAsset FawnRightRef;
	public AnimationReferenceAsset HappyRef;
	public AnimationReferenceAsset HeadShakeRef;
	public AnimationReferenceAsset HeadShakeLeftRef;
	public AnimationReferenceAsset HeadShakeRightRef;
	public AnimationReferenceAsset IdleRef;
	public AnimationReferenceAsset IdleLeftRef;
	public AnimationReferenceAsset IdleRightRef;
	public AnimationReferenceAsset InLoveRef;
	public AnimationReferenceAsset InTheAirRef;
	public AnimationReferenceAsset LayRef;
	public AnimationReferenceAsset LookAroundRef;
	public AnimationReferenceAsset NeutralRef;
	public AnimationReferenceAsset NodRef;
	public AnimationReferenceAsset NodLeftRef;
	public AnimationReferenceAsset NodRightRef;
	public AnimationReferenceAsset SadRef;
	public AnimationReferenceAsset SquatRef;
	public AnimationReferenceAsset SurpriseRef;
	public AnimationReferenceAsset TalkRef;
	public AnimationReferenceAsset ToungeOutRef;
	public AnimationReferenceAsset WalkRef;
	public AnimationReferenceAsset WalkLeftRef;
	public AnimationReferenceAsset WalkRightRef;
	public AnimationReferenceAsset WaveRef;
	public AnimationReferenceAsset WaveLeftRef;
	public AnimationReferenceAsset WaveRightRef;
	public AnimationReferenceAsset GalopRunRef;
	public AnimationReferenceAsset RunRightRef;
	public AnimationReferenceAsset TongueEyesRef;

	/// <summary>
	/// Handles filled by Init from the Ref assets above, hidden from the Inspector.
	/// </summary>
	[HideInInspector]
	public SpineAni Chew;
	[HideInInspector]
	public SpineAni Eat;
	[HideInInspector]
	public SpineAni EatEnd;
	[HideInInspector]
	public SpineAni EatStart;
	[HideInInspector]
	public SpineAni EyesClose;
	[HideInInspector]
	public SpineAni FawnLeft;
	[HideInInspector]
	public SpineAni FawnRight;
	[HideInInspector]
	public SpineAni Happy;
	[HideInInspector]
	public SpineAni HeadShake;
	[HideInInspector]
	public SpineAni HeadShakeLeft;
	[HideInInspector]
	public SpineAni HeadShakeRight;
	[HideInInspector]
	public SpineAni Idle;
	[HideInInspector]
	public SpineAni IdleLeft;
	[HideInInspector]
	public SpineAni IdleRight;
	[HideInInspector]
	public SpineAni InLove;
	[HideInInspector]
	public SpineAni InTheAir;
	[HideInInspector]
	public SpineAni Lay;
	[HideInInspector]
	public SpineAni LookAround;
	[HideInInspector]
	public SpineAni Neutral;
	[HideInInspector]
	public SpineAni Nod;
	[HideInInspector]
	public SpineAni NodLeft;
	[HideInInspector]
	public SpineAni NodRight;
	[HideInInspector]
	public SpineAni Sad;
	[HideInInspector]
	public SpineAni Squat;
	[HideInInspector]
	public SpineAni Surprise;
	[HideInInspector]
	public SpineAni Talk;
	[HideInInspector]
	public SpineAni ToungeOut;
	[HideInInspector]
	public SpineAni Walk;
	[HideInInspector]
	public SpineAni WalkLeft;
	[HideInInspector]
	public SpineAni WalkRight;
	[HideInInspector]
	public SpineAni Wave;
	[HideInInspector]
	public SpineAni WaveLeft;
	[HideInInspector]
	public SpineAni WaveRight;
	[HideInInspector]
	public SpineAni GalopRun;
	[HideInInspector]
	public SpineAni RunRight;
	[HideInInspector]
	public SpineAni TongueEyes;

	/// <summary>
	/// Tracks 0, 1 and 2 of the controller, fetched at the end of Init.
	/// </summary>
	[HideInInspector]
	public SpineTrack TrackMovement;
	[HideInInspector]
	public SpineTrack TrackEmotion;
	[HideInInspector]
	public SpineTrack TrackEat;

	/// <summary>
	/// Emotion pools for clicks, collisions and communication. Happy and Surprise are in all three,
	/// so any of these events can pick them.
	/// </summary>
	[HideInInspector]
	public List<SpineAni> actionClickEmotions;
	[HideInInspector]
	public List<SpineAni> actionOnCollisionEmotions;
	[HideInInspector]
	public List<SpineAni> actionCommunicationEmotions;

	/// <summary>
	/// Facing-based pools. Each left list mirrors its right list entry for entry, and the response
	/// lists hold only the Nod, Idle and HeadShake variants, leaving out Fawn and Wave.
	/// </summary>
	[HideInInspector]
	public List<SpineAni> directionRightAnim;
	[HideInInspector]
	public List<SpineAni> directionLeftAnim;
	[HideInInspector]
	public List<SpineAni> directionLeftResponse;
	[HideInInspector]
	public List<SpineAni> directionRightResponse;

	/// <summary>
	/// Replaces the inherited actions field with a new controller, registers every asset, fills the
	/// pools and returns the controller. It throws a NullReferenceException if no AnimalBehaviour
	/// is on the same GameObject, and each call rebuilds all lists from scratch.
	/// </summary>
	public override SpineAnimationsController Init() {
		
		//Initialize the spine controller to get the animations below 
		actions = new SpineAnimationsController(GetComponent<AnimalBehaviour>().skeletonAnimation);

		// The second argument is 0, 1 or 2, the same indices later fetched as TrackMovement,
		// TrackEmotion and TrackEat. Emotions such as Happy and Talk use 1, the Eat family uses 2,
		// and poses and movement use 0.
		Chew = actions.AddRef(ChewRef, 1);
		Eat = actions.AddRef(EatRef, 2);
		EatEnd = actions.AddRef(EatEndRef, 2);
		EatStart = actions.AddRef(EatStartRef, 2);
		EyesClose = actions.AddRef(EyesCloseRef, 1);
		FawnLeft = actions.AddRef(FawnLeftRef, 0);
		FawnRight = actions.AddRef(FawnRightRef, 0);
		Happy = actions.AddRef(HappyRef, 1);
		HeadShake = actions.AddRef(HeadShakeRef, 0);
		HeadShakeLeft = actions.AddRef(HeadShakeLeftRef, 0);
		HeadShakeRight = actions.AddRef(HeadShakeRightRef, 0);
		Idle = actions.AddRef(IdleRef, 0);
		IdleLeft = actions.AddRef(IdleLeftRef, 0);
		IdleRight = actions.AddRef(IdleRightRef, 0);
		InLove = actions.AddRef(InLoveRef, 1);
		InTheAir = actions.AddRef(InTheAirRef, 0);
		Lay = actions.AddRef(LayRef, 0);
		LookAround = actions.AddRef(LookAroundRef, 0);
		Neutral = actions.AddRef(NeutralRef, 1);
		Nod = actions.AddRef(NodRef, 0);
		NodLeft = actions.AddRef(NodLeftRef, 0);
		NodRight = actions.AddRef(NodRightRef, 0);
		Sad = actions.AddRef(SadRef, 1);
		Squat = actions.AddRef(SquatRef, 0);
		Surprise = actions.AddRef(SurpriseRef, 1);
		Talk = actions.AddRef(TalkRef, 1);
		ToungeOut = actions.AddRef(ToungeOutRef, 1);
		Walk = actions.AddRef(WalkRef, 0);
		WalkLeft = actions.AddRef(WalkLeftRef, 0);
		WalkRight = actions.AddRef(WalkRightRef, 0);
		Wave = actions.AddRef(WaveRef, 0);
		WaveLeft = actions.AddRef(WaveLeftRef, 0);
		WaveRight = actions.AddRef(WaveRightRef, 0);
		GalopRun = actions.AddRef(GalopRunRef, 0);
		RunRight = actions.AddRef(RunRightRef, 0);
		TongueEyes = actions.AddRef(TongueEyesRef, 1);

		//These were added after the initial data setup for all animals, so they are all added here instead of adding to json
		actionClickEmotions = new List<SpineAni> ();
		actionClickEmotions.Add (InLove);
		actionClickEmotions.Add (Happy);
		actionClickEmotions.Add (Surprise);

		actionOnCollisionEmotions = new List<SpineAni> ();
		actionOnCollisionEmotions.Add (Happy);
		actionOnCollisionEmotions.Add (Surprise);
		actionOnCollisionEmotions.Add (EyesClose);
		actionOnCollisionEmotions.Add (TongueEyes);



		actionCommunicationEmotions = new List<SpineAni> ();
		actionCommunicationEmotions.Add (InLove);
		actionCommunicationEmotions.Add (Talk);
		actionCommunicationEmotions.Add (Surprise);
		actionCommunicationEmotions.Add (Neutral);
		actionCommunicationEmotions.Add (Happy);
		actionCommunicationEmotions.Add (Sad);
		actionCommunicationEmotions.Add (ToungeOut);
		actionCommunicationEmotions.Add (TongueEyes);

		directionRightAnim = new List<SpineAni> ();
		directionRightAnim.Add (NodRight);
		directionRightAnim.Add (FawnRight);
		directionRightAnim.Add (IdleRight);
		directionRightAnim.Add (WaveRight);
		directionRightAnim.Add (HeadShakeRight);

		directionLeftAnim = new List<SpineAni> ();
		directionLeftAnim.Add (NodLeft);
		directionLeftAnim.Add (FawnLeft);
		directionLeftAnim.Add (IdleLeft);
		directionLeftAnim.Add (WaveLeft);
		directionLeftAnim.Add (HeadShakeLeft);

		directionLeftResponse = new List<SpineAni> ();
		directionLeftResponse.Add (NodLeft);
		directionLeftResponse.Add (IdleLeft);
		directionLeftResponse.Add (HeadShakeLeft);

		directionRightResponse = new List<SpineAni> ();
		directionRightResponse.Add (NodRight);
		directionRightResponse.Add (IdleRight);
		directionRightResponse.Add (HeadShakeRight);
		
		// Fetched after all AddRef calls; the indices match the second arguments used above.
		TrackMovement = actions.GetTrack(0);
		TrackEmotion = actions.GetTrack(1);
		TrackEat = actions.GetTrack(2);
		return actions;
	}
	
	/// <summary>
	/// Random.Range with int bounds excludes the maximum, so with three entries the index is 0, 1
	/// or 2. An empty list makes Range(0, 0) return 0, and the indexer then throws
	/// ArgumentOutOfRangeException.
	/// </summary>
	public SpineAni GetRandomAni(List<SpineAni> _list) {
		return _list[Random.Range(0, _list.Count)];
	}

	/// <summary>
	/// Picks a random Nod, Idle or HeadShake for the given side. Any Direction other than Right or
	/// Left falls through the switch and returns null, so callers must handle null.
	/// </summary>
	public SpineAni GetResponseAnimByDirection(Direction _dir) {
		SpineAni anim = null;
		switch (_dir) {
		case Direction.Right:
			anim = directionRightResponse [Random.Range (0, directionRightResponse.Count)];
			break;
		case Direction.Left:
			anim = directionLeftResponse [Random.Range (0, directionLeftResponse.Count)];
			break;
		}
		return anim;

	}
	
	/// <summary>
	/// Works like GetResponseAnimByDirection but draws from the five-entry direction pools, so Fawn
	/// and Wave can also be chosen. Other directions return null.
	/// </summary>
	public SpineAni GetAnimByDirection(Direction _dir) {
		SpineAni anim = null;
		switch (_dir) {
		case Direction.Right:
			anim = directionRightAnim [Random.Range (0, directionRightAnim.Count)];
			break;
		case Direction.Left:
			anim = directionLeftAnim [Random.Range (0, directionLeftAnim.Count)];
			break;
		}
		return anim;
	}

}
