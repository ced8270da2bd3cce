/*
 * Per-map data. MapData reads a map's size in cells from Config/Maps.xml and keeps its sets of
 * blocked and safe cells. MapGrid files objects under the cell their pixel position falls in.
 * ChuanQiUtils.CanMove tests a cell against the current map's bounds and blocked set. The other
 * static classes hold the leader's cell and wrap Unity's Instantiate and logging.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using UnityEngine;
using HSGameEngine.Drawing;
using HSGameEngine.GameEngine.Sprite;
using HSGameEngine.GameFramework.Logic;

namespace HSGameEngine.GameEngine.Logic
{
    /// <summary>
    /// A map of cells GridSizeX by GridSizeY pixels, MapWidth by MapHeight cells, as Config/Maps.xml gives.
    /// </summary>
    public class MapData
    {
        /// <summary>
        /// Cell size in pixels. It is fixed at 100 and not read from the map file.
        /// </summary>
        public int GridSizeX = 100;
        public int GridSizeY = 100;
        public int MapWidth;
        public int MapHeight;
        public HashSet<Point> BlockedCells = new HashSet<Point>();
        public HashSet<Point> SafeCells = new HashSet<Point>();
        public MapGrid _MapGrid;

        public MapData(int mapCode)
        {
            // Matches the Code attribute as text, so mapCode 1 finds <Map Code="1">. A missing
            // Width or Height reads as 0.
            XElement map = Global.GetXElement(Global.GetGameResXml("Config/Maps.xml"), "Map", "Code", mapCode.ToString());
            MapWidth = Global.GetXElementAttributeInt(map, "Width");
            MapHeight = Global.GetXElementAttributeInt(map, "Height");
            // Created last, with a reference back to this map for the grid size.
            _MapGrid = new MapGrid(this);
        }
    }

    /// <summary>
    /// Which objects stand on which cell; positions are given in pixels.
    /// </summary>
    public class MapGrid
    {
        public Dictionary<Point, List<object>> CellObjects = new Dictionary<Point, List<object>>();
        private MapData Map;

        public MapGrid(MapData map)
        {
            Map = map;
        }

        public void MoveObject(int oldX, int oldY, int newX, int newY, object obj)
        {
            // Negative old coordinates mean the object has no cell yet, as when a goods pack first
            // appears.
            if (oldX >= 0 && oldY >= 0)
            {
                GetCellObjects(oldX, oldY).Remove(obj);
            }
            GetCellObjects(newX, newY).Add(obj);
        }

        private List<object> GetCellObjects(int x, int y)
        {
            // Integer division truncates toward zero. Pixel (350, 420) is cell (3, 4), and pixel
            // -50 also falls in cell 0.
            Point cell = new Point(x / Map.GridSizeX, y / Map.GridSizeY);
            if (!CellObjects.ContainsKey(cell))
            {
                // A cell's list is made on first touch, so a cell has an entry only after
                // something has been looked up there.
                CellObjects[cell] = new List<object>();
            }
            return CellObjects[cell];
        }
    }

    public static class ChuanQiUtils
    {
        public static bool CanMove(GSprite sprite, int gridX, int gridY)
        {
            MapData mapData = Global.CurrentMapData;
            // Works in cells, not pixels. With Width 10, gridX 9 passes and 10 fails.
            return gridX >= 0 && gridY >= 0 && gridX < mapData.MapWidth && gridY < mapData.MapHeight
                && !mapData.BlockedCells.Contains(new Point(gridX, gridY));
        }
    }

    public static class LeaderInfo
    {
        /// <summary>
        /// The leader's cell, x and z.
        /// </summary>
        public static Vector3 LeaderPos;
    }

    public static class SpawnManager
    {
        public static UnityEngine.Object Instantiate(GameObject prefab)
        {
            return UnityEngine.Object.Instantiate(prefab);
        }
    }

    public static class MUDebug
    {
        public static void Log(params object[] args)
        {
            // args[0] is the format and the rest fill it. Example: Log("cell {0},{1}", 3, 4)
            // prints "cell 3,4". At least one argument is needed.
            Debug.Log(string.Format(args[0].ToString(), args[1..]));
        }

        public static void LogException(Exception ex)
        {
            Debug.LogException(ex);
        }
    }
}
