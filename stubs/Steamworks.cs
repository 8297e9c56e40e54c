// Stand-in for Steamworks.NET (Steam is a store and sign-in service, not rebuilt here): SteamManager,
// SteamUserStats and Callback<T>. Achievements are kept in memory and logged; SteamOverlay.Toggle is the
// host's way to open or close the overlay, which reaches the registered GameOverlayActivated_t callbacks.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>Initialized is true while one is awake.</summary>
public class SteamManager : MonoBehaviour
{
    internal static int awake;

    public static bool Initialized
    {
        get { return awake > 0; }
    }

    private void Awake()
    {
        awake++;
    }

    private void OnDestroy()
    {
        awake--;
    }
}

namespace Steamworks
{
    public struct GameOverlayActivated_t
    {
        public byte m_bActive;
    }

    public class Callback<T>
    {
        public delegate void DispatchDelegate(T param);

        internal static readonly List<DispatchDelegate> handlers = new List<DispatchDelegate>();

        public static Callback<T> Create(DispatchDelegate func)
        {
            handlers.Add(func);
            return new Callback<T>();
        }

        /// <summary>Calls the handlers whose object has not been destroyed.</summary>
        internal static void Dispatch(T param)
        {
            foreach (DispatchDelegate handler in handlers.ToList())
            {
                if (!(handler.Target is UnityEngine.Object owner) || owner != null)
                {
                    handler(param);
                }
            }
        }
    }

    public static class SteamUserStats
    {
        private static readonly HashSet<string> set = new HashSet<string>();
        private static readonly HashSet<string> stored = new HashSet<string>();

        public static bool SetAchievement(string pchName)
        {
            if (!SteamManager.Initialized)
            {
                return false;
            }
            set.Add(pchName);
            Debug.Log("Steam: achievement " + pchName + " set");
            return true;
        }

        public static bool StoreStats()
        {
            if (!SteamManager.Initialized)
            {
                return false;
            }
            stored.UnionWith(set);
            Debug.Log("Steam: stats stored (" + string.Join(", ", stored) + ")");
            return true;
        }

        /// <summary>pbAchieved is true once the achievement is set and stored.</summary>
        public static bool GetAchievement(string pchName, out bool pbAchieved)
        {
            pbAchieved = stored.Contains(pchName);
            return SteamManager.Initialized;
        }

        internal static void Reset()
        {
            set.Clear();
            stored.Clear();
            SteamManager.awake = 0;
            SteamOverlay.active = false;
            Callback<GameOverlayActivated_t>.handlers.Clear();
        }
    }

    /// <summary>Host side: opens or closes the overlay.</summary>
    public static class SteamOverlay
    {
        internal static bool active;

        public static void Toggle()
        {
            active = !active;
            Callback<GameOverlayActivated_t>.Dispatch(new GameOverlayActivated_t { m_bActive = (byte)(active ? 1 : 0) });
        }
    }
}
