// Stand-in for Unity's asset bundles, text assets, Resources and audio, written for this project.
// An asset bundle is a folder; an asset is a file in it named after the asset. A .json or .txt
// file is a TextAsset, or a ScriptableObject filled by JsonUtility; any other file is a blank
// placeholder sprite, texture or audio clip named after it. Audio plays nothing but keeps its state.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class AssetBundleCreateRequest : AsyncOperation
    {
        public AssetBundle assetBundle { get; internal set; }
    }

    public class AssetBundleRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    public class AssetBundle : Object
    {
        private string m_Folder;
        private readonly Dictionary<string, Object> m_Loaded = new Dictionary<string, Object>();

        /// <summary>Opens the folder at path; the request's assetBundle is null when there is none.</summary>
        public static AssetBundleCreateRequest LoadFromFileAsync(string path)
        {
            AssetBundle bundle = null;
            if (Directory.Exists(path))
            {
                bundle = new AssetBundle { m_Folder = path, name = Path.GetFileName(path) };
            }
            // The request is already done when returned, because AsyncOperation.isDone starts
            // true; Unity finishes the load on a later frame.
            return new AssetBundleCreateRequest { assetBundle = bundle };
        }

        public T LoadAsset<T>(string name) where T : Object
        {
            return LoadAsset(name, typeof(T)) as T;
        }

        public Object LoadAsset(string name, Type type)
        {
            string key = type.Name + "/" + name.ToLowerInvariant();
            Object asset;
            if (m_Loaded.TryGetValue(key, out asset))
            {
                return asset;
            }
            string file = Directory.EnumerateFiles(m_Folder).FirstOrDefault(f => string.Equals(Path.GetFileNameWithoutExtension(f), name, StringComparison.OrdinalIgnoreCase));
            if (file == null)
            {
                return null;
            }
            asset = Create(file, type);
            if (asset != null)
            {
                asset.name = Path.GetFileNameWithoutExtension(file);
                m_Loaded[key] = asset;
            }
            return asset;
        }

        private static Object Create(string file, Type type)
        {
            string extension = Path.GetExtension(file).ToLowerInvariant();
            bool isText = extension == ".json" || extension == ".txt";
            if (isText && typeof(ScriptableObject).IsAssignableFrom(type))
            {
                var so = ScriptableObject.CreateInstance(type);
                JsonUtility.FromJsonOverwrite(File.ReadAllText(file), so);
                return so;
            }
            if (isText && type.IsAssignableFrom(typeof(TextAsset)))
            {
                return new TextAsset { text = File.ReadAllText(file) };
            }
            if (isText)
            {
                return null;
            }
            if (type == typeof(Sprite))
            {
                return Sprite.Placeholder(Path.GetFileNameWithoutExtension(file));
            }
            if (type == typeof(Texture2D) || type == typeof(Texture))
            {
                return new Texture2D(100, 100);
            }
            if (type == typeof(AudioClip))
            {
                return new AudioClip();
            }
            return null;
        }

        public AssetBundleRequest LoadAssetAsync<T>(string name) where T : Object
        {
            return LoadAssetAsync(name, typeof(T));
        }

        public AssetBundleRequest LoadAssetAsync(string name, Type type)
        {
            return new AssetBundleRequest { asset = LoadAsset(name, type) };
        }
    }

    public static class Resources
    {
        public static T[] FindObjectsOfTypeAll<T>() where T : Object
        {
            return EngineHost.AllObjects().OfType<T>().ToArray();
        }
    }

    public sealed class AudioClip : Object
    {
        public AudioDataLoadState loadState { get; private set; } = AudioDataLoadState.Unloaded;

        public float length
        {
            // Always one second here, whatever the file, where Unity gives the clip's real length.
            get { return 1f; }
        }

        public bool LoadAudioData()
        {
            // Loads at once and always succeeds, so loadState never passes through Loading as it
            // can in Unity.
            loadState = AudioDataLoadState.Loaded;
            return true;
        }
    }

    public sealed class AudioSource : Behaviour
    {
        private float m_Volume = 1f;
        private bool m_IsPlaying;

        public AudioClip clip;
        public bool loop;
        public bool playOnAwake = true;
        public int priority = 128;
        public float pitch = 1f;

        public float volume
        {
            get { return m_Volume; }
            set { m_Volume = Mathf.Clamp01(value); }
        }

        public bool isPlaying
        {
            get { return m_IsPlaying && clip != null; }
        }

        public void Play()
        {
            m_IsPlaying = true;
        }

        public void PlayDelayed(float delay)
        {
            // The delay is ignored and playing starts at once, where Unity waits delay seconds.
            m_IsPlaying = true;
        }

        public void Stop()
        {
            m_IsPlaying = false;
        }

        public void Pause()
        {
            m_IsPlaying = false;
        }

        public void UnPause()
        {
            m_IsPlaying = clip != null;
        }
    }

    public static class AudioListener
    {
        private static float s_Volume = 1f;

        public static float volume
        {
            get { return s_Volume; }
            set { s_Volume = Mathf.Clamp01(value); }
        }
    }
}
