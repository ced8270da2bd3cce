/*
 * Holds the play state of one map, built from the server's RoleData: the map's cell data, the
 * leader sprite and the shared ObjectsManager list, which construction empties. The attack methods
 * set the leader's action and send the command through GameInstance. ServerNewGoodsPack turns a
 * dropped goods pack into a sprite and places it in both ObjectsManager and the map grid.
 */
using UnityEngine;
using Server.Data;
using HSGameEngine.Drawing;
using HSGameEngine.GameEngine.Network;
using HSGameEngine.GameEngine.Sprite;

namespace HSGameEngine.GameEngine.Pattern
{
}

namespace HSGameEngine.GameEngine.Logic
{
    /// <summary>
    /// The scene the leader plays in: its map, the leader sprite and the objects on the map.
    /// </summary>
    public class GScene
    {
        public MapData CurrentMapData;
        private GSprite Leader = new GSprite();

        public GScene(RoleData roleData)
        {
            CurrentMapData = new MapData(roleData.MapCode);
            // Emptied here so that sprites from an earlier scene do not stay in the shared list.
            ObjectsManager.Objects.Clear();
            Leader.RoleID = roleData.RoleID;
            Leader.Name = roleData.RoleName;
            Leader.cx = roleData.PosX;
            Leader.cy = roleData.PosY;
            // PosX and PosY are pixels. Integer division finds the cell before the float
            // conversion: 350 / 100 = 3, so LeaderPos is (3, 0, 3).
            LeaderInfo.LeaderPos = new Vector3(roleData.PosX / CurrentMapData.GridSizeX, 0f, roleData.PosY / CurrentMapData.GridSizeY);
        }

        public GSprite GetLeader()
        {
            return Leader;
        }

        public void DoAttack(bool autoAttack)
        {
            Leader.Action = GActions.Attack;
            GameInstance.Game.SpriteAttack(Leader.cx, Leader.cy);
        }

        public void DoMagicAttack(int magicCode, Point targetPos, GSprite target, bool autoAttack, bool fromSkillBar)
        {
            Leader.Action = GActions.Magic;
            // Without a target, -1 is sent as the target role.
            GameInstance.Game.SpriteMagicAttack(magicCode, targetPos.X, targetPos.Y, null != target ? target.RoleID : -1);
        }

        public void ServerNewGoodsPack(int ownerRoleID, string ownerRoleName, int autoID, int goodsPackID, int toX, int toY,
                                       int goodsID, int goodsNum, long productTicks, int teamID, string teamRoleIDs,
                                       int lucky, int excellenceInfo, int appendPropLev, int forgeLevel)
        {
            GSprite sprite = new GSprite();
            sprite.SpriteType = GSpriteTypes.GoodsPack;
            // RoleID holds the pack ID and ExtensionID holds the goods ID.
            sprite.RoleID = goodsPackID;
            sprite.ExtensionID = goodsID;
            sprite.cx = toX;
            sprite.cy = toY;
            ObjectsManager.Add(sprite);
            // The -1, -1 pair means the pack has no earlier cell. Pixel (350, 420) lands in cell
            // (3, 4).
            CurrentMapData._MapGrid.MoveObject(-1, -1, toX, toY, sprite);
        }
    }
}
