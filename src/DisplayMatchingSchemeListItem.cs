/*
 * Shows a matching-scheme row of three Spine graphics: two input animal types and their result.
 * Init builds any skeleton not yet initialized, sets each skin by its enum name and resets slots
 * to the setup pose. Any type whose skin World reports as inactive is drawn at half alpha.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

public class DisplayMatchingSchemeListItem : DisplayBase
{
	public SkeletonGraphic spineObject1;
	public SkeletonGraphic spineObject2;
	public SkeletonGraphic spineResult;

	public AnimalTypes type1;
	public AnimalTypes type2;
	public AnimalTypes result;

	void Start()
	{
	}
	public void Init()
	{
		// Initialize runs only when Skeleton is null, so calling Init again reuses the existing
		// skeleton.
		if(spineObject1.Skeleton == null)
		{
			spineObject1.Initialize(false);
		}
		if(spineObject2.Skeleton == null)
		{
			spineObject2.Initialize(false);
		}
		if(spineResult.Skeleton == null)
		{
			spineResult.Initialize(false);
		}
		spineObject1.Skeleton.SetSkin(type1.ToString());
		spineObject1.Skeleton.SetSlotsToSetupPose();
		spineObject1.color = World.instance.IsSkinActive(type1.ToString()) ? Color.white : new Color(1,1,1,0.5f);
		
		spineObject2.Skeleton.SetSkin(type2.ToString());
		spineObject2.Skeleton.SetSlotsToSetupPose();
		spineObject2.color = World.instance.IsSkinActive(type2.ToString()) ? Color.white : new Color(1,1,1,0.5f);
		
		spineResult.Skeleton.SetSkin(result.ToString());
		spineResult.Skeleton.SetSlotsToSetupPose();
		spineResult.color = World.instance.IsSkinActive(result.ToString()) ? Color.white : new Color(1,1,1,0.5f);
	}
}
