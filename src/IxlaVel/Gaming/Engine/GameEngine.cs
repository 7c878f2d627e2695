using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

namespace IxlaVel.Gaming.Engine
{
    /// <summary>
    /// The engine layer's shared services: game pause and slow motion, UI layer, screen rects,
    /// serialization and the player's data files.
    /// </summary>
    public static class GameEngine
    {
        #region Variable
        private const float SLOW_MO_SCALE = 0.3f;

        /// <summary>
        /// The UI layer that takes touches; a Button answers only when its Layer is this one.
        /// </summary>
        public static string CurrentLayer = "Base";

        public static bool IsPaused { get; private set; }
        public static bool IsBGPaused { get; private set; }
        public static bool IsSFXPaused { get; private set; }

        /// <summary>
        /// The sound controller and the coin magnet, reached through the engine (their API is static).
        /// </summary>
        public abstract class _BGSoundController : global::IxlaVel.Gaming.Engine._BGSoundController { }
        public abstract class _MagnetEffect : global::IxlaVel.Gaming.Engine._MagnetEffect { }
        #endregion

        #region Game State
        /// <summary>
        /// Stops scaled time; the background music and the sound effects pause as asked.
        /// </summary>
        public static void PauseGame(bool isBGPause = true, bool isSFXPause = false)
        {
            Time.timeScale = 0f;
            IsPaused = true;
            IsBGPaused = isBGPause;
            IsSFXPaused = isSFXPause;
        }

        /// <summary>
        /// Back to normal time (also ends slow motion), sounds go on.
        /// </summary>
        public static void UnPauseGame()
        {
            Time.timeScale = 1f;
            IsPaused = false;
            IsBGPaused = false;
            IsSFXPaused = false;
        }

        /// <summary>
        /// Slows the game down until UnPauseGame.
        /// </summary>
        public static void SlowMo()
        {
            Time.timeScale = SLOW_MO_SCALE;
        }

        /// <summary>
        /// Waits the given seconds of real time, so it ends while the game is paused or slowed too.
        /// </summary>
        public static IEnumerator Wait(float seconds)
        {
            float end = Time.realtimeSinceStartup + seconds;
            while (Time.realtimeSinceStartup < end)
            {
                yield return null;
            }
        }

        public static bool IsInternetConnection()
        {
            return Application.internetReachability != NetworkReachability.NotReachable;
        }
        #endregion

        #region Helpers
        public static bool Between(double value, double min, double max)
        {
            return value >= min && value <= max;
        }

        public static string Left(string text, int length)
        {
            return text.Length > length ? text.Substring(0, length) : text;
        }

        /// <summary>
        /// The screen rect (GUI space, y from the top) that the object's renderer (else collider) covers
        /// as the camera sees it, grown by buffer: x to the left, y to the top, width to the right,
        /// height to the bottom (negative values shrink it).
        /// </summary>
        public static Rect GetBoundingRect(Transform target, Camera cam, Rect buffer)
        {
            Bounds bounds = target.renderer ? target.renderer.bounds : (target.collider ? target.collider.bounds : new Bounds(target.position, Vector3.zero));
            Vector3 min = bounds.min, max = bounds.max;
            float xMin = float.MaxValue, yMin = float.MaxValue, xMax = float.MinValue, yMax = float.MinValue;
            for (int i = 0; i < 8; i++)
            {
                Vector3 corner = new Vector3((i & 1) == 0 ? min.x : max.x, (i & 2) == 0 ? min.y : max.y, (i & 4) == 0 ? min.z : max.z);
                Vector3 point = cam.WorldToScreenPoint(corner);
                point.y = Screen.height - point.y;
                xMin = Mathf.Min(xMin, point.x);
                xMax = Mathf.Max(xMax, point.x);
                yMin = Mathf.Min(yMin, point.y);
                yMax = Mathf.Max(yMax, point.y);
            }
            return new Rect(xMin - buffer.x, yMin - buffer.y, xMax - xMin + buffer.x + buffer.width, yMax - yMin + buffer.y + buffer.height);
        }

        public static Rect GetBoundingRect(Transform target, Camera cam)
        {
            return GetBoundingRect(target, cam, new Rect(0f, 0f, 0f, 0f));
        }

        /// <summary>
        /// Flattens nested JSON objects into one table: {"picture":{"data":{"url":u}}} gives "picture:data:url" = u;
        /// list items are keyed by their index.
        /// </summary>
        public static void ReGenHashJsonTable(IDictionary table, ref Dictionary<string, string> result, string prefix)
        {
            foreach (DictionaryEntry entry in table)
            {
                AddJsonValue(prefix + entry.Key, entry.Value, ref result);
            }
        }

        private static void AddJsonValue(string key, object value, ref Dictionary<string, string> result)
        {
            if (value is IDictionary)
            {
                ReGenHashJsonTable((IDictionary)value, ref result, key + ":");
            }
            else if (value is IList)
            {
                IList list = (IList)value;
                for (int i = 0; i < list.Count; i++)
                {
                    AddJsonValue(key + ":" + i, list[i], ref result);
                }
            }
            else
            {
                result[key] = value == null ? string.Empty : Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
            }
        }
        #endregion

        #region Serialization
        public static string Serialize(Type type, object data, SerializationType serializationType)
        {
            if (serializationType == SerializationType.Binary)
            {
                throw new NotSupportedException("Binary serialization is not supported");
            }
            using (StringWriter writer = new StringWriter())
            {
                new XmlSerializer(type).Serialize(writer, data);
                return writer.ToString();
            }
        }

        public static object Deserialize(Type type, string data, SerializationType serializationType)
        {
            if (serializationType == SerializationType.Binary)
            {
                throw new NotSupportedException("Binary serialization is not supported");
            }
            using (StringReader reader = new StringReader(data))
            {
                return new XmlSerializer(type).Deserialize(reader);
            }
        }
        #endregion

        #region Player Data
        /// <summary>
        /// Writes the player's data file (under the data path); false when it could not be written.
        /// </summary>
        public static bool SavePlayerData(string fileName, string data)
        {
            try
            {
                IO.File.WriteFile(fileName, data, IO.FileMode.CreateOverwirte);
                return true;
            }
            catch (Exception ex)
            {
                MyDebug.LogError("GameEngine::SavePlayerData => " + fileName + ": " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Reads the player's data file into data; false when there is none.
        /// </summary>
        public static bool LoadPlayerData(string fileName, ref string data)
        {
            if (!IO.File.FileExists(fileName))
            {
                return false;
            }
            data = IO.File.ReadFile(fileName);
            return true;
        }
        #endregion
    }
}
