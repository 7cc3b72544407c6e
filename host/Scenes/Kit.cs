using System;
using System.Collections.Generic;
using UnityEngine;

namespace GameHost
{
    // What every code-built scene shares: plain objects, the camera, the sound controller and
    // prefab templates.
    public static class Kit
    {
        private static readonly List<GameObject> roots = new List<GameObject>();

        // Runs a scene builder with its roots held inactive, so that the inspector fields are set
        // before any Awake, as when Unity loads a scene file; then wakes them in order.
        public static Action Scene(Action build)
        {
            return () =>
            {
                roots.Clear();
                build();
                foreach (var root in roots)
                {
                    root.SetActive(true);
                }
                roots.Clear();
            };
        }

        public static GameObject Go(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
        {
            var go = new GameObject(name);
            if (parent != null)
            {
                go.transform.SetParent(parent, false);
            }
            else
            {
                go.SetActive(false);
                roots.Add(go);
            }
            go.transform.localPosition = new Vector3(x, y, z);
            return go;
        }

        public static T Add<T>(string name, Transform parent = null, float x = 0, float y = 0, float z = 0) where T : Component
        {
            return Go(name, parent, x, y, z).AddComponent<T>();
        }

        // An object drawn with a blank sprite of the given world size.
        public static SpriteRenderer Sprite(string name, Transform parent = null, float x = 0, float y = 0, float z = 0, float w = 1, float h = 1)
        {
            var renderer = Add<SpriteRenderer>(name, parent, x, y, z);
            renderer.sprite = Art.Sprite(name);
            renderer.transform.localScale = new Vector3(w, h, 1);
            return renderer;
        }

        // An inactive template, as a prefab asset is: its copies come out active.
        public static GameObject Prefab(string name)
        {
            var go = new GameObject(name);
            EngineLoop.Prefab(go);
            return go;
        }

        // The orthographic main camera, tagged as CoinsBar's Camera.main needs.
        public static Camera Camera(float size = 5)
        {
            var camera = Add<Camera>("Main Camera", null, 0, 0, -10);
            camera.tag = "MainCamera";
            camera.orthographic = true;
            camera.orthographicSize = size;
            return camera;
        }

        // The scene's SoundController: a clip for each Sounds member, in enum order.
        public static SoundController Sounds()
        {
            var go = Go("SoundController");
            var controller = go.AddComponent<SoundController>();
            controller.source = go.AddComponent<AudioSource>();
            var prefab = Prefab("Sound");
            var soundSource = prefab.AddComponent<SoundSource>();
            soundSource.source = prefab.AddComponent<AudioSource>();
            controller.prefabSound = prefab;
            string[] names = Enum.GetNames(typeof(global::Sounds));
            controller.sounds = new Sound[names.Length];
            for (int i = 0; i < names.Length; i++)
            {
                controller.sounds[i] = new Sound { name = names[i], clips = new[] { Art.Clip(names[i]) } };
            }
            return controller;
        }
    }
}
