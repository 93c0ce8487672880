using System;
using System.IO;
using System.Reflection;
using UnityEngine;

namespace Game.Tests
{
    /// <summary>
    /// A clean engine for one test: PlayerPrefs in a temp file, everything reset at the end.
    /// </summary>
    public sealed class EngineScope : IDisposable
    {
        readonly string prefs = Path.Combine(Path.GetTempPath(), "lordedor-unit-" + Guid.NewGuid().ToString("N") + ".json");

        public EngineScope()
        {
            EngineHost.Reset();
            EngineHost.PlayerPrefsPath = prefs;
        }

        /// <summary>The placeholder child that scene wiring made for a serialized field.</summary>
        public static GameObject Child(Component owner, string name)
        {
            return owner.transform.Find(name).gameObject;
        }

        /// <summary>Reads or writes a serialized field, as a scene file fills it.</summary>
        public static T Field<T>(object owner, string name)
        {
            return (T)Player.Scenes.FindField(owner.GetType(), name).GetValue(owner);
        }

        public static void SetField(object owner, string name, object value)
        {
            Player.Scenes.FindField(owner.GetType(), name).SetValue(owner, value);
        }

        public void Dispose()
        {
            EngineHost.Reset();
            try { File.Delete(prefs); } catch (IOException) { }
        }
    }
}
