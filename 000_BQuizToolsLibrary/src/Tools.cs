using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace BQuiz.ToolsLibrary
{
    /// <summary>
    /// Helpers shared by the entities, the repositories and the view models.
    /// </summary>
    public static class Tools
    {
        private static readonly Random random = new Random();

        /// <summary>
        /// The letter of an answer position: 0 gives 'A', 1 gives 'B' and so on.
        /// </summary>
        public static char GetLetter(int position)
        {
            return (char)('A' + position);
        }

        /// <summary>
        /// Shuffles the list in place (Fisher-Yates).
        /// </summary>
        public static void Shuffle<T>(List<T> list)
        {
            for (var i = list.Count - 1; i > 0; i--)
            {
                var j = random.Next(0, i + 1);
                var item = list[i];
                list[i] = list[j];
                list[j] = item;
            }
        }

        /// <summary>
        /// The folder the program runs from.
        /// </summary>
        public static string BasePath()
        {
            return AppDomain.CurrentDomain.BaseDirectory;
        }

        /// <summary>
        /// Loads an XML data file. Paths written with backslashes open on any platform.
        /// </summary>
        public static XDocument ReadXMLDataFile(string path)
        {
            return XDocument.Load(path.Replace('\\', Path.DirectorySeparatorChar));
        }

        /// <summary>
        /// The attribute's value as an integer, or 0 when the attribute is missing.
        /// </summary>
        public static int ToIntOrDefault(XAttribute attribute)
        {
            return attribute == null ? 0 : int.Parse(attribute.Value);
        }

        /// <summary>
        /// The attribute's value as a boolean, or false when the attribute is missing.
        /// </summary>
        public static bool ToBoolOrDefault(XAttribute attribute)
        {
            return attribute != null && bool.Parse(attribute.Value);
        }

        /// <summary>
        /// The element's value, or an empty string when the element is missing.
        /// </summary>
        public static string ValueOrEmpty(XElement element)
        {
            return element == null ? string.Empty : element.Value;
        }

        /// <summary>
        /// Runs the action once on a worker thread after the given seconds, without blocking the
        /// caller.
        /// </summary>
        public static void DelayExecution(int seconds, Action action)
        {
            Task.Delay(TimeSpan.FromSeconds(seconds)).ContinueWith(x => action());
        }

        /// <summary>
        /// Counts down on a worker thread: reports the seconds left once a second, then reports 0
        /// and calls timeOut. Cancelling the returned source stops it without calling timeOut.
        /// </summary>
        public static CancellationTokenSource StartCountDown(TimeSpan time, Action<int> updateTime, Action timeOut)
        {
            var tokenSource = new CancellationTokenSource();
            var token = tokenSource.Token;

            Task.Run(() =>
            {
                for (var secondsLeft = (int)time.TotalSeconds; secondsLeft > 0; secondsLeft--)
                {
                    updateTime(secondsLeft);

                    // WaitOne returns true as soon as the token is cancelled.
                    if (token.WaitHandle.WaitOne(TimeSpan.FromSeconds(1)))
                    {
                        return;
                    }
                }

                if (!token.IsCancellationRequested)
                {
                    updateTime(0);
                    timeOut();
                }
            });

            return tokenSource;
        }
    }
}
