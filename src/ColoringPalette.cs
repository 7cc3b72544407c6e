/*
 * One palette swatch: Start tints its button's color states from color and wires a click that sets
 * the controller's drawColor and moves the shared palette mark onto this swatch. The swatch with
 * index 7 receives the mark at start.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColoringPalette : MonoBehaviour
{

	public UnityEngine.UI.Button btn;
	public Color color;
	public int index;

	void Start()
	{
		btn.onClick.AddListener(() => 
			{
				ColoringController.instance.drawColor = color;
				ColoringController.instance.paletteMark.SetParent(transform);
				ColoringController.instance.paletteMark.localPosition = Vector3.zero;
				SoundController.instance.PlaySound(Sounds.ButtonClick, 1f, false, 0, 0);
			});
		if(index == 7)
		{
			ColoringController.instance.paletteMark.SetParent(transform);
			ColoringController.instance.paletteMark.localPosition = Vector3.zero;
		}
		ColorBlock cb = btn.colors;
		cb.normalColor = color;
		cb.selectedColor = color;
		cb.disabledColor = color * 0.8f;
		cb.highlightedColor = color * 1.1f;
		cb.pressedColor = color * 0.9f;
		btn.colors = cb;
	}

}
