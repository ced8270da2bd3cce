/*
 * Sprite model for everything on a map: the leader, monsters, NPCs and dropped goods packs. It
 * carries the pixel position cx, cy, the current action and display data. Start builds an NPC's
 * model from its config. ObjectsManager is the static list of sprites that GScene empties and
 * fills.
 */
using System.Collections.Generic;
using UnityEngine;
using HSGameEngine.Drawing;
using HSGameEngine.GameEngine.SilverLight;
using HSGameEngine.GameFramework.Configuration;

namespace HSGameEngine.Animation
{
}

namespace HSGameEngine.GameEngine.Sprite
{
    public enum GSpriteTypes
    {
        Leader,
        Monster,
        NPC,
        GoodsPack,
    }

    public enum GPKModes
    {
        Normal,
    }

    public enum GActions
    {
        Stand,
        Attack,
        Magic,
    }

    public class GSprite
    {
        public GSpriteTypes SpriteType;
        public string[] PlayNpcTalkSoundURLs;
        public string PlaySoundURL;
        public string Name;
        public int RoleID;
        public int RoleSex;
        public int FactionID;
        public string VFaction;
        public string VOtherName;
        public string VSName;
        public string ShowName;
        public int Occupation;
        /// <summary>
        /// For a goods pack, this is the goods ID set by GScene.ServerNewGoodsPack.
        /// </summary>
        public int ExtensionID;
        public SolidColorBrush FactionBrush;
        public SolidColorBrush OtherNameBrush;
        public SolidColorBrush SNameBrush;
        public double VLife;
        public GPKModes PKMode;
        public int CurrentMagic;
        public int EquipmentBody;
        public int EquipmentWeapon;
        /// <summary>
        /// Pixel position. MapGrid divides it by the grid size to find the cell.
        /// </summary>
        public int cx;
        public int cy;
        public Point OrigCoordinate;
        public int Direction;
        public double LifeTotalWidth;
        public double SpriteMoveSpeed;
        public GActions Action;
        public bool IsOpposition;
        public GameObject Model;

        /// <summary>
        /// Builds the model; an NPC's role ID is its NPC ID plus 0x7f000000, and its model is the NPC config's ResName.
        /// </summary>
        public void Start()
        {
            if (RoleID >= 0x7f000000)
            {
                // Example: NPC 101 has RoleID 0x7f000000 + 101 = 2130706533, and subtracting the
                // offset gives back 101 for the config lookup. Roles below the offset get no Model
                // here.
                Model = new GameObject(ConfigNPCs.GetNPCVOByID(RoleID - 0x7f000000).ResName);
            }
        }
    }

    public static class ObjectsManager
    {
        /// <summary>
        /// Shared across scenes. It grows through Add and is cleared when a GScene is built.
        /// </summary>
        public static List<GSprite> Objects = new List<GSprite>();

        public static void Add(GSprite sprite)
        {
            Objects.Add(sprite);
        }
    }
}
