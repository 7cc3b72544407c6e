/*
 * Empty MonoBehaviour base class, used here as the parent of DisplayMatchingSchemeListItem.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

public class DisplayBase : MonoBehaviour
{
}
