/*
 * Keeps one InputLogger per input sender, created on first request, and merges their axis values.
 * Loggers stays null until the first GetLogger, SetAxis or sender-specific GetAxis call.
 */
using System.Collections.Generic;
using UnityEngine;

namespace RENRELOR
{
    public class InputLoggersContainer {

        private Dictionary<int, InputLogger> axisLoggers;
        private List<InputLogger> loggers;

        public List<InputLogger> Loggers { get { return loggers; } }

        public InputLoggersContainer()
        {
        }

        public float GetAxis(Axis axis)
        {
            float axisValue = 0;

            if (loggers != null)
            {
                for (int i = 0; i < loggers.Count; i++)
                {
                    InputLogger logger = loggers[i];
                    // Archive values are left out of the merged reading.
                    if (logger.Sender == InputSender.Archive)
                        continue;

                    float result = logger.GetAxis(axis);
                    // The strongest input wins by magnitude with its sign kept: 0.3 and -0.7 give
                    // -0.7; on a tie the earlier logger's value stays.
                    if (Mathf.Abs(result) > Mathf.Abs(axisValue))
                        axisValue = result;
                }
            }

            // With no loggers, or all at rest, the result is 0.
            return axisValue;
        }

        public float GetAxis(InputSender sender, Axis axis)
        {
            InputLogger logger = GetLogger(sender);
            return logger.GetAxis(axis);
        }

        public void SetAxis(InputSender sender, Axis axis, float value)
        {
            InputLogger logger = GetLogger(sender);
            logger.SetAxis(axis, value);
        }

        public InputLogger GetLogger(InputSender sender)
        {
            if (axisLoggers == null)
            {
                axisLoggers = new Dictionary<int, InputLogger>();
                loggers = new List<InputLogger>();
            }

            InputLogger logger = null;
            // A new logger goes into both the lookup and the ordered list, so the merged GetAxis
            // sees it from then on.
            if (!axisLoggers.TryGetValue((int)sender, out logger))
            {
                logger = new InputLogger(sender);
                loggers.Add(logger);
                axisLoggers.Add((int)sender, logger);
            }

            return logger;
        }

    }
}
