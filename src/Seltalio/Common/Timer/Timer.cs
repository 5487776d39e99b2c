/*
 * Frame-driven timers. A timer counts only while it is in the static running list. AdvanceRunning,
 * called each frame by GameController.Update, adds the delta to every running timer and fires
 * intervalElapsed once per whole interval passed. Stop removes a timer and zeroes its count, so a
 * later Start begins from zero.
 */
using System;
using System.Collections.Generic;
using Seltalio.Common.Extensions;

namespace Seltalio.Common.Timer
{
    public class Timer
    {
        private static readonly List<Timer> _running = new List<Timer>();

        private readonly float _interval;
        private readonly bool _oneShot;
        private float _elapsed;

        public event Action intervalElapsed;

        public Timer(float interval, bool oneShot)
        {
            _interval = interval;
            _oneShot = oneShot;
        }

        public void Start()
        {
            if (!_running.Contains(this))
            {
                _running.Add(this);
            }
        }

        public void Stop()
        {
            _running.Remove(this);
            _elapsed = 0;
        }

        public static void AdvanceRunning(float deltaTime)
        {
            // A copy is iterated so handlers can start or stop timers; a timer started during this
            // pass first counts on the next call.
            foreach (var timer in _running.ToArray())
            {
                timer._elapsed += deltaTime;
                // One large delta can fire several times: interval 30 with 65 elapsed fires twice
                // and keeps 5. The Contains check ends the loop once a one-shot timer or a handler
                // has stopped it.
                while (timer._elapsed >= timer._interval && _running.Contains(timer))
                {
                    timer._elapsed -= timer._interval;
                    if (timer._oneShot)
                    {
                        timer.Stop();
                    }
                    timer.intervalElapsed.SafeInvoke();
                }
            }
        }
    }
}
