/*
 * Drives the Android system vibrator through JNI from a persistent singleton component.
 * OnCreateInstance fetches the vibrator service and builds ten repeating on/off patterns. Every
 * Vibrate overload cancels any running vibration first. The timed intensity overload starts a
 * pattern that repeats without end and relies on Update counting vibrateTimeLeft down to stop it.
 */
using UnityEngine;

namespace DrareVo.Util
{
    using DrareVo.Common;
    using System.Collections.Generic;

    public class NmVibration : NmSingletonMono<NmVibration>
    {
        private float vibrateTimeLeft;

        /// <summary>
        /// Static and set in OnCreateInstance; every call below checks it for null before using it.
        /// </summary>
        private static AndroidJavaObject javaVibrator;

        private List<long[]> intensityPatterns = new List<long[]>();

        protected override void OnCreateInstance()
        {
            using (var unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (var currentActivity = unityClass.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    javaVibrator = currentActivity.Call<AndroidJavaObject>("getSystemService", "vibrator");
                }
            }

            //pattern 클수록 넓어짐, pattern idle 짧을수록 세짐
            for (int i = 1; i <= 10; i++)
            {
                // Each entry is an Android pattern array of {off ms, on ms}: index 0 is {9, 5} and
                // index 9 is {0, 50}.
                intensityPatterns.Add(new long[] { 10 - i, i * 5 });
            }
        }


        public bool HasVibrator()
        {
            if (javaVibrator != null)
                return javaVibrator.Call<bool>("hasVibrator");
            return false;
        }


        public void Vibrate(long milliseconds)
        {
            Cancel();
            if (javaVibrator != null)
            {
                javaVibrator.Call("vibrate", milliseconds);
            }
        }


        public void Vibrate(long[] pattern, int repeat)
        {
            Cancel();
            if (javaVibrator != null)
            {
                // A repeat of 0 makes Android loop the pattern from its first element until cancel
                // is called.
                javaVibrator.Call("vibrate", pattern, repeat);
            }
        }

        public void Vibrate(long milliseconds, int intensity)   //min 0, max 9
        {
            if (intensity >= 0 && intensity < 10)
            {
                Vibrate(intensityPatterns[intensity], 0);
                // This must come after the Vibrate call, because that call's Cancel resets
                // vibrateTimeLeft to zero. For example, Vibrate(500, 9) loops {0, 50}, and Update
                // stops it after about 0.5 s. An intensity outside 0 to 9 is ignored.
                vibrateTimeLeft = milliseconds / 1000.0f;
            }
        }

        public void Cancel()
        {
            vibrateTimeLeft = 0.0f;
            if (javaVibrator != null)
            {
                javaVibrator.Call("cancel");
            }
        }

        private void Update()
        {
            // Only a timed intensity vibration sets a positive remainder, so plain Vibrate calls
            // are not stopped here.
            if (vibrateTimeLeft > 0.0f)
            {
                vibrateTimeLeft -= Time.deltaTime;

                if (vibrateTimeLeft <= 0.0f)
                    Cancel();
            }
        }

    }
}
