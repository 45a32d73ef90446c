// Stand-in for the Unity player's host side: registers the scenes, steps the clock and resets the engine.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace StandIn
{
    public static class Host
    {
        public const float StepTime = Time.fixedDeltaTime;

        public static IReadOnlyList<Exception> Exceptions
        {
            get { return World.exceptions; }
        }

        public static int VibrateCount
        {
            get { return Handheld.VibrateCount; }
        }

        public static void RegisterScene(int buildIndex, Action build)
        {
            World.scenes[buildIndex] = build;
        }

        public static void Step()
        {
            World.Step();
        }

        public static void Run(float seconds)
        {
            int steps = (int)Math.Round(seconds / StepTime);
            for (int i = 0; i < steps; i++)
            {
                World.Step();
            }
        }

        public static bool RunUntil(Func<bool> condition, float maxSeconds)
        {
            for (float waited = 0f; waited <= maxSeconds; waited += StepTime)
            {
                if (condition())
                {
                    return true;
                }
                World.Step();
            }
            return condition();
        }

        public static void SetPointer(Vector3 screenPosition)
        {
            Input.mousePosition = screenPosition;
        }

        public static void Reset()
        {
            Clear();
            string prefs = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
            if (File.Exists(prefs))
            {
                File.Delete(prefs);
            }
        }

        public static void Restart()
        {
            Clear();
        }

        private static void Clear()
        {
            World.Clear();
            DG.Tweening.DOTween.Clear();
            PlayerPrefs.Clear();
            Input.Clear();
            Screen.Clear();
            Handheld.Clear();
            AssetBundle.Clear();
            UnityEngine.Random.Clear();
        }
    }
}
