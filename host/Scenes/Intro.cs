using UnityEngine;
using UnityEngine.UI;

namespace GameHost
{
    // Scene 0, the intro: the maker's framework object, kept across scenes, and the loader with its
    // bar holder, bar and animator, which loads the room.
    public static class Intro
    {
        public static void Build()
        {
            Kit.Camera();
            Kit.Add<CalneNor.CalneNor>("CalneNor").gameObject.AddComponent<AnalyticsWrapper>();
            Kit.Add<LoadBanner>("LoadBanner");
            var canvas = Kit.Add<Canvas>("Canvas");
            var holder = Kit.Go("ProgressBarHolder", canvas.transform, 960, 200);
            var bar = Kit.Add<Image>("ProgressBar", holder.transform);
            bar.sprite = Art.Sprite("progress_bar");
            var progressBar = bar.gameObject.AddComponent<ProgressBar>();
            progressBar.bar = bar;
            var loaderObject = Kit.Go("Loader");
            var loader = loaderObject.AddComponent<Loader>();
            loader.progressBarHolder = holder;
            loader.progressBar = progressBar;
            loader.animator = loaderObject.AddComponent<Animator>();
        }
    }
}
