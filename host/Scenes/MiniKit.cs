using Spine.Unity;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace GameHost
{
    // What the minigame scenes (Jumper, Basketball) share besides Kit: the kept framework and music objects,
    // UI pieces placed in screen pixels, and Spine objects.
    public static class MiniKit
    {
        // The MusicController the room keeps across loads; made here only when the scene is entered
        // directly, created before the game so its Start sets the instance first.
        public static void Music()
        {
            if (MusicController.instance != null)
            {
                return;
            }
            var go = Kit.Go("MusicController");
            var music = go.AddComponent<MusicController>();
            music.sourceMusic = go.AddComponent<AudioSource>();
            music.tracks = new[] { Art.Clip("main", 60) };
            music.basketball = new[] { Art.Clip("basketball", 60) };
            music.jumper = Art.Clip("jumper", 60);
        }

        // The maker's framework object (saved data, config, ad services) that scene 0 keeps across
        // loads; made here only when the scene is entered directly.
        public static void Framework()
        {
            if (CalneNor.CalneNor.instance == null)
            {
                Kit.Go("CalneNor").AddComponent<CalneNor.CalneNor>();
            }
        }

        public static Image Image(string name, Transform parent, float x, float y, float w, float h)
        {
            var image = Kit.Go(name, parent).AddComponent<Image>();
            image.sprite = Art.Sprite(name);
            Place(image.rectTransform, x, y, w, h);
            return image;
        }

        public static Text Text(string name, Transform parent, float x, float y, string text)
        {
            var label = Kit.Go(name, parent).AddComponent<Text>();
            label.text = text;
            label.raycastTarget = false;
            Place(label.rectTransform, x, y, 400, 80);
            return label;
        }

        public static UnityEngine.UI.Button Button(string name, Transform parent, float x, float y, UnityAction action)
        {
            var image = Image(name, parent, x, y, 200, 100);
            var button = image.gameObject.AddComponent<UnityEngine.UI.Button>();
            button.onClick.AddListener(action);
            return button;
        }

        // An inactive end popup of the given type: the offer of a video with its two buttons, or the
        // score texts with the retry and home buttons.
        public static PopupController Popup(string name, Transform parent, Popups type, UnityAction watch, UnityAction noThanks, UnityAction retry, UnityAction home)
        {
            var go = Kit.Go(name, parent, 960, 540);
            go.SetActive(false);
            go.AddComponent<Image>().sprite = Art.Sprite(name);
            var popup = go.AddComponent<PopupController>();
            popup.popupType = type;
            if (type == Popups.WatchAdToContinue)
            {
                Text("Offer", go.transform, 0, 100, "Watch a video to continue?");
                Button("Watch", go.transform, -200, -200, watch);
                Button("NoThanks", go.transform, 200, -200, noThanks);
                return popup;
            }
            popup.score = Text("Score", go.transform, 0, 100, "");
            popup.highscore = Text("Best", go.transform, 0, 0, "");
            popup.coinsCollected = Text("CoinsCollected", go.transform, 0, -100, "");
            Button("Retry", go.transform, -200, -250, retry);
            Button("Home", go.transform, 200, -250, home);
            return popup;
        }

        // A Spine object with a placeholder skeleton that starts looping the given animation.
        public static SkeletonAnimation Spine(GameObject go, string animation)
        {
            var spine = go.AddComponent<SkeletonAnimation>();
            spine.skeletonDataAsset = new SkeletonDataAsset { name = go.name };
            spine.loop = true;
            spine.AnimationName = animation;
            return spine;
        }

        private static void Place(RectTransform rect, float x, float y, float w, float h)
        {
            rect.sizeDelta = new Vector2(w, h);
            rect.localPosition = new Vector3(x, y, 0);
        }
    }
}
