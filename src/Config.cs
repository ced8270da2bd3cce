/*
 * Loads game configuration from XML files under Application.dataPath into static tables keyed by
 * each element's ID attribute, for NPCs, monsters, tasks and skills. A static field initializer
 * fills each table once, by the time its class is first used, so later file changes are not seen.
 * Lookups return null, an empty string or 0 for IDs a table lacks.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using HSGameEngine.GameFramework.Logic;

namespace HSGameEngine.GameEngine.Sound
{
}

namespace HSGameEngine.GameFramework.PropertyBolt
{
}

namespace HSGameEngine.GameFramework.Configuration
{
    public class NPCInfoVO
    {
        public int ID;
        public int IsSafe;
        public string ResName;
        public string Sound;
        public string TalkSound;
    }

    public static class ConfigNPCs
    {
        /// <summary>
        /// A missing attribute reads as an empty string, and a missing or non-numeric number reads
        /// as 0, so an NPC element without an ID is keyed 0. ToDictionary throws ArgumentException
        /// when two elements share an ID.
        /// </summary>
        public static Dictionary<int, NPCInfoVO> NPCVODict = Global.GetGameResXml("Config/npcs1.Xml").Elements("NPC").Select(x => new NPCInfoVO
        {
            ID = Global.GetXElementAttributeInt(x, "ID"),
            IsSafe = Global.GetXElementAttributeInt(x, "IsSafe"),
            ResName = Global.GetXElementAttributeStr(x, "ResName"),
            Sound = Global.GetXElementAttributeStr(x, "Sound"),
            TalkSound = Global.GetXElementAttributeStr(x, "TalkSound"),
        }).ToDictionary(vo => vo.ID);

        public static NPCInfoVO GetNPCVOByID(int id)
        {
            NPCInfoVO npcVO;
            // For an unknown ID, TryGetValue leaves npcVO null, and the two sound getters below
            // turn that into an empty string.
            NPCVODict.TryGetValue(id, out npcVO);
            return npcVO;
        }

        public static string GetNPCSoundByID(int id)
        {
            NPCInfoVO npcVO = GetNPCVOByID(id);
            return null != npcVO ? npcVO.Sound : string.Empty;
        }

        public static string GetNPCTalkSoundByID(int id)
        {
            NPCInfoVO npcVO = GetNPCVOByID(id);
            return null != npcVO ? npcVO.TalkSound : string.Empty;
        }
    }

    public static class ConfigMonsters
    {
        /// <summary>
        /// Keeps the raw elements, so callers read monster attributes themselves.
        /// </summary>
        public static Dictionary<int, XElement> MonsterXmlNode = Global.GetGameResXml("Config/Monsters.xml").Elements("Monster").ToDictionary(x => Global.GetXElementAttributeInt(x, "ID"));
    }

    public class TaskVO
    {
        public int ID;
        public string Title;
        public int TaskClass;
        public int SourceNPC;
        public int DestNPC;
        public int MapCode;
        public int TargetNum1;
    }

    public static class ConfigTasks
    {
        /// <summary>
        /// Example: &lt;Task ID="3" TaskClass="0"/&gt; gives TaskVO 3 with TaskClass 0.
        /// Global.GetTaskClassByID and Super treat that as a main task. Absent NPC and map
        /// attributes become 0.
        /// </summary>
        public static Dictionary<int, TaskVO> TaskVODict = Global.GetGameResXml("Config/Tasks.xml").Elements("Task").Select(x => new TaskVO
        {
            ID = Global.GetXElementAttributeInt(x, "ID"),
            Title = Global.GetXElementAttributeStr(x, "Title"),
            TaskClass = Global.GetXElementAttributeInt(x, "TaskClass"),
            SourceNPC = Global.GetXElementAttributeInt(x, "SourceNPC"),
            DestNPC = Global.GetXElementAttributeInt(x, "DestNPC"),
            MapCode = Global.GetXElementAttributeInt(x, "MapCode"),
            TargetNum1 = Global.GetXElementAttributeInt(x, "TargetNum1"),
        }).ToDictionary(vo => vo.ID);

        public static TaskVO GetTaskXmlNodeByID(int id)
        {
            TaskVO taskVO;
            TaskVODict.TryGetValue(id, out taskVO);
            return taskVO;
        }
    }

    public static class ConfigMagicInfos
    {
        public static Dictionary<int, XElement> MagicXmlNode = Global.GetGameResXml("Config/Magics.xml").Elements("Magic").ToDictionary(x => Global.GetXElementAttributeInt(x, "ID"));

        /// <summary>
        /// 0 is a plain attack, as is an unknown skill.
        /// </summary>
        public static int GetSkillActionType(int id)
        {
            XElement magic;
            // A known skill whose ActionType attribute is missing also gives 0.
            return MagicXmlNode.TryGetValue(id, out magic) ? Global.GetXElementAttributeInt(magic, "ActionType") : 0;
        }
    }
}
