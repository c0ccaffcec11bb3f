// Stand-in for the Facebook SDK: no network and no account. Init completes on the next frame;
// a feed or an app request prints one line saying what it would post.
using System;
using UnityEngine;

namespace Facebook
{
    public static class FB
    {
        public static void Init(Action onInitComplete) => Engine.After(0, onInitComplete);
        public static void Feed(string message) => Console.WriteLine("[Facebook] feed: " + message);
        public static void AppRequest(string message) => Console.WriteLine("[Facebook] app request: " + message);
    }
}
