// Stand-in for the Android ad/SDK plugin com.obritra.sdk.U3dPlugin: it answers as the device SDK does,
// replying to the "UnityCallSDK" object through UnityPlayer.UnitySendMessage on the next frame.
using System.Collections.Generic;
using com.unity3d.player;
using UnityEngine;

namespace com.obritra.sdk
{
    public static class U3dPlugin
    {
        const string Receiver = "UnityCallSDK";

        /// <summary>What the SDK answers for an ad's state ("1" ready; anything else is off).</summary>
        public static string AdState = "1";
        /// <summary>The init reply: "801" succeeded, "802" failed; empty, the SDK never answers.</summary>
        public static string InitReply = "801";
        /// <summary>Seconds the SDK gives for the next banner refresh and interstitial gap.</summary>
        public static string TimeInterval = "30";
        /// <summary>Seconds the SDK gives for the refresh after a banner closes.</summary>
        public static string Act = "60";
        /// <summary>Every call the game made, as "name|arg|arg...".</summary>
        public static readonly List<string> Calls = new List<string>();

        static void Record(string name, params string[] args)
        {
            Calls.Add(name + "|" + string.Join("|", args));
            Debug.Log("[U3dPlugin] " + name + " " + string.Join(",", args));
        }

        public static void U3dCallIOS(string funcName, string p1, string p2)
        {
            Record("U3dCallIOS", funcName, p1, p2);
            switch (funcName)
            {
                case "800":
                    if (!string.IsNullOrEmpty(InitReply))
                    {
                        UnityPlayer.UnitySendMessage(Receiver, "SDKCallU3D", InitReply + "|");
                    }
                    break;
                case "50":
                case "51":
                case "52":
                case "106":
                    // The ad was shown and has ended.
                    UnityPlayer.UnitySendMessage(Receiver, "SDKCallU3D", funcName + "|");
                    break;
            }
        }

        public static string U3dCallIOSBackString(string funcName, string p1, string p2)
        {
            Record("U3dCallIOSBackString", funcName, p1, p2);
            return AdState + "," + funcName;
        }

        public static string getAndRe(string id, string p1, string p2)
        {
            Record("getAndRe", id, p1, p2);
            Data data = new Data { id = id, state = AdState, timeInterval = TimeInterval, totalClickTime = "0", act = Act };
            UnityPlayer.UnitySendMessage(Receiver, "ThreadGetState", JsonUtility.ToJson(data));
            return AdState;
        }

        public static void getGameProgress(string funcName, string arg1, string arg2, string arg3, string arg4)
        {
            Record("getGameProgress", funcName, arg1, arg2, arg3, arg4);
        }

        public static void getGameProgressZYSDK(string key, string value)
        {
            Record("getGameProgressZYSDK", key, value);
        }
    }
}
