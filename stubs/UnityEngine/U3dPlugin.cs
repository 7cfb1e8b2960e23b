// Stand-in for the Android ad SDK's Java class com.obritra.sdk.U3dPlugin: no adverts are shown. It
// records and prints every call and answers through UnityPlayer.UnitySendMessage as the SDK would,
// after Delay seconds of real time. The states, intervals, delay and channel name are settings a
// test may change; Reset puts them back.
using System;
using System.Collections.Generic;
using com.unity3d.player;
using Newtonsoft.Json;

namespace com.obritra.sdk
{
    public static class U3dPlugin
    {
        private const string Receiver = "UnityCallSDK";

        /// <summary>Every call received, as "method(arg1,arg2,...)".</summary>
        public static readonly List<string> Calls = new List<string>();

        /// <summary>The state answered for an id; "1" (ready) for ids not listed.</summary>
        public static readonly Dictionary<string, string> States = new Dictionary<string, string>();

        public static string TimeInterval, Act, ChannelName;
        public static float Delay;

        static U3dPlugin()
        {
            Reset();
        }

        public static void Reset()
        {
            Calls.Clear();
            States.Clear();
            TimeInterval = "45";
            Act = "60";
            ChannelName = "stand-in channel";
            Delay = 0.2f;
        }

        private static string StateOf(string id)
        {
            string state;
            return States.TryGetValue(id, out state) ? state : "1";
        }

        private static void Record(string method, params string[] args)
        {
            string call = method + "(" + string.Join(",", args) + ")";
            Console.WriteLine("[SDK] " + call);
            Calls.Add(call);
        }

        private static void Answer(string method, string message)
        {
            UnityPlayer.UnitySendMessage(Receiver, method, message, Delay);
        }

        /// <summary>Init "800" answers the channel name and "801|0"; a rewarded ad "51".."56" answers
        /// its tag once watched; the interstitial "106" answers "106" once closed.</summary>
        public static void U3dCallIOS(string funcName, string param1, string param2)
        {
            Record("U3dCallIOS", funcName, param1, param2);
            switch (funcName)
            {
                case "800":
                    Answer("GetCompanyName", ChannelName);
                    Answer("SDKCallU3D", "801|0");
                    break;
                case "51":
                case "52":
                case "53":
                case "54":
                case "55":
                case "56":
                case "106":
                    Answer("SDKCallU3D", funcName);
                    break;
            }
        }

        public static string U3dCallIOSBackString(string funcName, string param1, string param2)
        {
            Record("U3dCallIOSBackString", funcName, param1, param2);
            return StateOf(funcName);
        }

        /// <summary>Answers ThreadGetState with the id's state and the intervals.</summary>
        public static string getAndRe(string id, string param1, string param2)
        {
            Record("getAndRe", id, param1, param2);
            var data = new Dictionary<string, string> { { "id", id }, { "state", StateOf(id) }, { "timeInterval", TimeInterval }, { "act", Act } };
            Answer("ThreadGetState", JsonConvert.SerializeObject(data));
            return string.Empty;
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
