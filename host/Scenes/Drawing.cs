using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace GameHost
{
    // Scene 3, Drawing: four pictures to pick (from the third on locked), each a 4x3 canvas with a
    // left and a right part to colour; the palette, the tools and the save camera. The camera
    // (size 5 at the origin) puts world (x, y) at screen (960 + 108 x, 540 + 108 y): the left part
    // spans screen 744..960 x 378..702, the right part 960..1176. The palette sits at screen y 80,
    // colour i at x 420 + 120 i. The saved picture is 400x300 pixels, 100 to a world unit.
    public static class Drawing
    {
        public const int StrokeLayer = 8;
        public const int Pictures = 4;

        public static readonly Color[] Colors =
        {
            Color.red, new Color(0f, 1f, 0f, 1f), new Color(0f, 0f, 1f, 1f), new Color(1f, 1f, 0f, 1f),
            new Color(1f, 0.5f, 0f, 1f), new Color(0.5f, 0f, 0.5f, 1f), Color.black, new Color(0.5f, 0.25f, 0f, 1f),
        };

        public static void Build()
        {
            MiniKit.Framework();
            Kit.Sounds();
            var gameCamera = Kit.Camera(5);
            var save = gameCamera.gameObject.AddComponent<ColoringSave>();
            gameCamera.gameObject.AddComponent<RenderTextureSprites>();
            var drawCamera = Kit.Add<Camera>("DrawCamera");
            drawCamera.orthographic = true;
            drawCamera.cullingMask = 1 << StrokeLayer;
            drawCamera.depth = -1;
            var saveCamera = Kit.Add<Camera>("SaveCamera");
            saveCamera.orthographic = true;
            saveCamera.cullingMask = ~(1 << StrokeLayer);
            saveCamera.enabled = false;
            saveCamera.gameObject.AddComponent<RenderTextureSprites>();
            save.cam = saveCamera;

            var controller = Kit.Go("ColoringController").AddComponent<ColoringController>();
            controller.gameCamera = gameCamera;
            controller.drawCamera = drawCamera;
            controller.saveCamera = saveCamera;
            controller.save = save;
            controller.drawSize = 32;
            controller.prefabDrawCircle = Stroke("DrawCircle", new Vector2(0.5f, 0.5f));
            controller.prefabDrawRect = Stroke("DrawRect", new Vector2(0f, 0.5f));

            controller.pictures = new GameObject[Pictures];
            controller.pictureCanvases = new GameObject[Pictures];
            controller.pictureLocks = new bool[Pictures];
            controller.pictureCamSizes = new float[Pictures];
            controller.pictureGifts = new int[Pictures];
            var pages = Kit.Go("Pictures");
            for (int i = 0; i < Pictures; i++)
            {
                var page = Kit.Go("Page" + i, pages.transform);
                page.SetActive(false);
                var drawArea = page.AddComponent<PictureDrawArea>();
                controller.pictureCanvases[i] = Part("Canvas", page.transform, 0, 400, 300, false).gameObject;
                var area = Kit.Go("DrawArea", page.transform, 0, 0, 1);
                area.transform.localScale = new Vector3(4, 3, 1);
                drawArea.drawAreaCollider = area.AddComponent<PolygonCollider2D>();
                var parts = Kit.Go("Parts", page.transform);
                Part("Left", parts.transform, -1, 200, 300, true);
                Part("Right", parts.transform, 1, 200, 300, true);
                controller.pictures[i] = page;
                controller.pictureCamSizes[i] = 5;
            }

            var canvasObject = Kit.Go("Canvas");
            canvasObject.AddComponent<Canvas>();
            canvasObject.AddComponent<GraphicRaycaster>();
            Kit.Go("EventSystem").AddComponent<EventSystem>();
            var ui = canvasObject.transform;

            var selection = Kit.Go("Selection", ui);
            controller.uiSelection = selection;
            controller.pictureButtons = new UnityEngine.UI.Button[Pictures];
            for (int i = 0; i < Pictures; i++)
            {
                var button = MiniKit.Image("Picture" + i, selection.transform, 360 + 400 * i, 540, 300, 300).gameObject.AddComponent<UnityEngine.UI.Button>();
                Kit.Go("Frame", button.transform);
                Kit.Go("Thumb", button.transform);
                var lockIcon = MiniKit.Image("Lock", button.transform, 0, 0, 60, 60);
                lockIcon.raycastTarget = false;
                lockIcon.gameObject.SetActive(i >= 2);
                controller.pictureButtons[i] = button;
            }
            MiniKit.Button("Home", selection.transform, 100, 980, controller.Back);

            var game = Kit.Go("Game", ui);
            game.SetActive(false);
            controller.uiGame = game;
            var colors = Kit.Go("Colors", game.transform, 420, 80);
            colors.AddComponent<RowLayout>().step = 120;
            controller.colors = colors.transform;
            controller.colorsList = Colors;
            controller.drawColor = Colors[7];
            var palette = Kit.Prefab("PaletteColor");
            var paletteImage = palette.AddComponent<Image>();
            paletteImage.sprite = Art.Sprite("palette");
            paletteImage.rectTransform.sizeDelta = new Vector2(100, 100);
            palette.AddComponent<ColoringPalette>().btn = palette.AddComponent<UnityEngine.UI.Button>();
            controller.prefabColor = palette;
            var mark = MiniKit.Image("PaletteMark", game.transform, 0, 0, 110, 110);
            mark.raycastTarget = false;
            controller.paletteMark = mark.transform;

            controller.btnBrush = MiniKit.Button("Brush", game.transform, 1800, 900, controller.Brush);
            controller.btnBucket = MiniKit.Button("Bucket", game.transform, 1800, 780, controller.Bucket);
            controller.btnEraser = MiniKit.Button("Eraser", game.transform, 1800, 660, controller.Eraser);
            controller.goBrush = MiniKit.Image("BrushMark", controller.btnBrush.transform, -120, 0, 40, 40).gameObject;
            controller.goBucket = MiniKit.Image("BucketMark", controller.btnBucket.transform, -120, 0, 40, 40).gameObject;
            controller.goEraser = MiniKit.Image("EraserMark", controller.btnEraser.transform, -120, 0, 40, 40).gameObject;
            MiniKit.Button("Clear", game.transform, 1800, 540, controller.Clear);
            MiniKit.Button("Done", game.transform, 1800, 300, controller.Done);
            MiniKit.Button("Back", game.transform, 100, 980, controller.BackSelection);
            controller.btnSave = Kit.Go("Save", game.transform);

            controller.imgFade = MiniKit.Image("Fade", ui, 960, 540, 1920, 1080);
            controller.imgFade.raycastTarget = false;
        }

        // A part to colour, w x h pixels at 100 to a unit: the ColoringPart with its mesh (the
        // material shows the part's render texture, here a sprite) and, for the parts under the
        // picture's child 2, the collider a press finds.
        private static ColoringPart Part(string name, Transform parent, float x, int w, int h, bool touchable)
        {
            var go = Kit.Go(name, parent, x, 0);
            var part = go.AddComponent<ColoringPart>();
            part.texture = new Texture2D(w, h);
            part.rend = Kit.Go("Mesh", go.transform).AddComponent<MeshRenderer>();
            var shown = go.AddComponent<SpriteRenderer>();
            go.AddComponent<PartColors>().part = part;
            if (touchable)
            {
                go.AddComponent<BoxCollider2D>().size = new Vector2(w / 100f, h / 100f);
            }
            else
            {
                shown.sortingOrder = -1;
            }
            return part;
        }

        // A brush stroke piece: a white sprite 128 pixels across at 100 to a unit (the size the
        // controller's drawTextureSize assumes), tinted by the controller, seen only by the draw camera.
        private static GameObject Stroke(string name, Vector2 pivot)
        {
            var prefab = Kit.Prefab(name);
            prefab.layer = StrokeLayer;
            var texture = new Texture2D(1, 1);
            texture.SetPixel(0, 0, Color.white);
            var sprite = UnityEngine.Sprite.Create(texture, new Rect(0, 0, 1, 1), pivot, 100f / 128);
            sprite.name = name;
            prefab.AddComponent<SpriteRenderer>().sprite = sprite;
            return prefab;
        }
    }

    // Points the part's shown sprite at the render texture ColoringPart makes in its Start.
    public class PartColors : RenderTextureSprite
    {
        public ColoringPart part;

        public override RenderTexture Source
        {
            get { return part.rt; }
        }
    }
}
