using System.Linq;
using System.Collections.Generic;
using HSGameEngine.GameFramework.Configuration;

namespace HSGameEngine.GameFramework.Logic
{
    public static class Super
    {
        public static void GetTaskDestNPCID(TaskVO taskVO, ref int srcNPC, ref int toMapCode, ref int destNPCID)
        {
            srcNPC = taskVO.SourceNPC;
            toMapCode = taskVO.MapCode;
            destNPCID = taskVO.DestNPC;
        }

        /// <summary>
        /// The main task that follows taskID, or 0 when there is none.
        /// </summary>
        public static int GetNextMainTask(int taskID)
        {
            return ConfigTasks.TaskVODict.Keys.Where(id => id > taskID && Global.GetTaskClassByID(id) == 0).DefaultIfEmpty(0).Min();
        }

        /// <summary>
        /// The highest main task the role is doing, or 0.
        /// </summary>
        public static int GetCurrentMainTask()
        {
            return Global.Data.roleData.TaskDataList.Select(taskData => taskData.DoingTaskID).Where(id => Global.GetTaskClassByID(id) == 0).DefaultIfEmpty(0).Max();
        }
    }

    /// <summary>
    /// Feature previews: an icon opens once the current main task reaches its TaskID in Config/GongnengYugao.xml.
    /// </summary>
    public static class GongnengYugaoMgr
    {
        public static List<int> OpenIconIDs = new List<int>();

        public static void RefreshAllIcons(bool playEffect)
        {
            int mainTaskID = Super.GetCurrentMainTask();
            OpenIconIDs = Global.GetGameResXml("Config/GongnengYugao.xml").Elements("Icon")
                .Where(x => Global.GetXElementAttributeInt(x, "TaskID") <= mainTaskID)
                .Select(x => Global.GetXElementAttributeInt(x, "ID")).ToList();
        }
    }
}
