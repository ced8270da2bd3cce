/*
 * Plain data the server hands the client: the role with its position, tasks and goods, plus
 * records for a dropped goods pack and a server-placed NPC. Positions are pixels, which GScene
 * divides by the grid size.
 */
using System.Collections.Generic;

namespace Server.Data
{
    public class RoleData
    {
        public int RoleID;
        public string RoleName;
        public int MapCode;
        public int PosX;
        public int PosY;
        /// <summary>
        /// GetTaskDataByID searches this list by DoingTaskID. DbID is a separate value, which the
        /// complete and abandon commands also carry.
        /// </summary>
        public List<TaskData> TaskDataList;
        public List<GoodsData> GoodsDataList;
    }

    public class TaskData
    {
        public int DbID;
        public int DoingTaskID;
        public int DoingTaskVal1;
    }

    public class GoodsData
    {
        public int Id;
    }

    public class NewGoodsPackData
    {
        public int ownerRoleID;
        public string ownerRoleName;
        public int autoID;
        public int goodsPackID;
        public int toX;
        public int toY;
        public int goodsID;
        public int goodsNum;
        public long productTicks;
        public int teamID;
        public string teamRoleIDs;
        public int lucky;
        public int excellenceInfo;
        public int appendPropLev;
        public int forge_Level;
    }

    public class NPCRole
    {
        public int NpcID;
        public int PosX;
        public int PosY;
        public int MapCode;
        public int Dir;
        public string RoleString;
    }
}
