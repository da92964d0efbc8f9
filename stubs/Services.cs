// Stand-in for Unity's services and plug-ins: PlayerPrefs kept in memory, Application (scene
// loads through the host, Quit ending its loop), Social (a sign-in, leaderboard and achievements
// service that keeps and prints what it is told), AndroidJavaObject (prints each call) and the ad
// plug-in's AdmobMIRETRA_Interstitial, whose interstitial "shown" is that printed call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        public static int GetInt(string key) => values.TryGetValue(key, out int value) ? value : 0;
        public static void SetInt(string key, int value) => values[key] = value;
    }

    public static class Application
    {
        // The host: builds scene n.
        public static Action<int> SceneBuilder;
        // Set by Quit: the host's command loop ends.
        public static bool Quitting;
        // The scene to load at the end of the frame, -1 for none.
        internal static int level = -1;
        public static void Quit() => Quitting = true;
        public static void LoadLevel(int index) => level = index;
    }

    public class LocalUser
    {
        public bool authenticated;
        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            Console.WriteLine("social: signed in");
            callback(true);
        }
    }

    public static class Social
    {
        public static LocalUser localUser = new LocalUser();
        private static readonly Dictionary<string, List<long>> boards = new Dictionary<string, List<long>>();

        private static bool SignedIn(Action<bool> callback)
        {
            if (!localUser.authenticated)
            {
                Console.WriteLine("social: not signed in");
                callback(false);
            }
            return localUser.authenticated;
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!SignedIn(callback)) return;
            if (!boards.ContainsKey(board)) boards[board] = new List<long>();
            boards[board].Add(score);
            Console.WriteLine("social: score " + score + " to " + board);
            callback(true);
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (!SignedIn(callback)) return;
            Console.WriteLine("social: achievement " + achievementID + " " + progress + "%");
            callback(true);
        }

        public static void ShowLeaderboardUI()
        {
            if (!SignedIn(success => { })) return;
            foreach (var board in boards)
                Console.WriteLine("leaderboard " + board.Key + ": " + string.Join(", ", board.Value.Distinct().OrderByDescending(s => s)));
        }
    }

    public class AndroidJavaObject
    {
        private readonly string className;
        public AndroidJavaObject(string className) { this.className = className; }
        public void Call(string methodName, params object[] args) =>
            Console.WriteLine("java: " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
    }
}

// Stand-in for the ad plug-in: its Java object, whose "showInterstitial" call is printed.
public class AdmobMIRETRA_Interstitial
{
    public static UnityEngine.AndroidJavaObject jo = new UnityEngine.AndroidJavaObject("ad.Interstitial");
}
