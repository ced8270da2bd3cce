/*
 * Shared client state and helpers. GData, reached through the static Global.Data, holds the role
 * data from the server and the current GScene. The helpers read task and map state from there,
 * load XML from Application.dataPath and read attributes leniently, with missing text becoming
 * empty and bad numbers becoming 0. They also mark safe and blocked cells on the current map.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;
using Server.Data;
using Server.Tools;
using HSGameEngine.Drawing;
using HSGameEngine.GameEngine.Logic;
using HSGameEngine.GameFramework.Configuration;

namespace HSGameEngine.GameEngine.IO
{
}

namespace HSGameEngine.GameFramework.Logic
{
    public class GData
    {
        public RoleData roleData;
        public GScene GameScene;
    }

    public static class Global
    {
        public static GData Data = new GData();

        public static MapData CurrentMapData
        {
            // Needs Data.GameScene, which BasePlayZone.Awake sets. Before that, this throws
            // NullReferenceException.
            get { return Data.GameScene.CurrentMapData; }
        }

        public static Camera MainCamera
        {
            get { return Camera.main; }
        }

        public static TaskData GetTaskDataByID(int taskID)
        {
            // Matches DoingTaskID, not DbID, and returns the first match. With the example role,
            // ID 1 gives the entry with DbID 11. A null list or no match gives null.
            return null != Data.roleData.TaskDataList ? Data.roleData.TaskDataList.Find(taskData => taskData.DoingTaskID == taskID) : null;
        }

        /// <summary>
        /// 0 is a main task; -1 an unknown one.
        /// </summary>
        public static int GetTaskClassByID(int taskID)
        {
            TaskVO taskVO = ConfigTasks.GetTaskXmlNodeByID(taskID);
            return null != taskVO ? taskVO.TaskClass : -1;
        }

        public static XElement GetGameResXml(string path)
        {
            string fullPath = Path.Combine(Application.dataPath, path);
            // A missing file gives null rather than an exception.
            return File.Exists(fullPath) ? XElement.Load(fullPath) : null;
        }

        public static XElement GetXElement(XElement xml, string name, string attribute, string value)
        {
            // Searches at any depth. An element that lacks the attribute never matches a non-null
            // value.
            return xml.Descendants(name).FirstOrDefault(x => (string)x.Attribute(attribute) == value);
        }

        public static int GetXElementAttributeInt(XElement xml, string attribute)
        {
            return SafeConvertToInt32(GetXElementAttributeStr(xml, attribute));
        }

        public static string GetXElementAttributeStr(XElement xml, string attribute)
        {
            return (string)xml.Attribute(attribute) ?? string.Empty;
        }

        public static void SetPartialSafeRegion(Point grid, int radius)
        {
            // Marks a square of (2r+1)² cells around grid. Example: radius 1 at (3, 3) covers (2,
            // 2) to (4, 4), nine cells. The set ignores repeats, and a negative radius adds
            // nothing.
            for (int x = grid.X - radius; x <= grid.X + radius; x++)
            {
                for (int y = grid.Y - radius; y <= grid.Y + radius; y++)
                {
                    CurrentMapData.SafeCells.Add(new Point(x, y));
                }
            }
        }

        /// <summary>
        /// The NPC's cell becomes blocked.
        /// </summary>
        public static void SetPartialCollideRegion(Point grid, XElement npcXmlNode)
        {
            CurrentMapData.BlockedCells.Add(grid);
        }

        public static int SafeConvertToInt32(string str)
        {
            return LibExt.SafeToInt32(str);
        }

        public static long GetCorrectLocalTime()
        {
            // Local time in milliseconds from DateTime's zero point. Ticks are 100 ns, so 10,000
            // make a millisecond.
            return DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
        }

        public static string FormatShowName(RoleData roleData)
        {
            // Returns the role name unchanged. GetLang likewise returns its text as given.
            return roleData.RoleName;
        }

        public static string GetLang(string text)
        {
            return text;
        }
    }
}
