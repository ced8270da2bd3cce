/*
 * Debug and GM test helpers for the play zone. They build GM command strings for SendGmMsg, step
 * the main task chain toward a target task, spawn NPC sprites and dropped item packs next to the
 * leader, mark blocked grid cells with cubes, and run a repeating attack timer. Task stepping
 * shares the nSetToTaskID field: OnTestNewTask, OnTestModTask and OnTestCompTask each reset it to
 * -1 once a task passes the target, and otherwise move the task forward. NPC spawning runs
 * ForceCreateNPCWizard, then _AddFadeNPC, then _AddNewNPCEx, then _LoadSprite. Slots of
 * lastF12Time throttle F1 presses and the blocked-cell refresh.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml.Linq;
using UnityEngine;
using Server.Data;
using Server.Tools;
using HSGameEngine.GameEngine.Network;
using HSGameEngine.GameEngine.Network.PartBuilder;
using HSGameEngine.GameEngine.IO;
using HSGameEngine.GameEngine.Sound;
using HSGameEngine.GameEngine.SilverLight;
using HSGameEngine.GameEngine.Control;
using HSGameEngine.Drawing;
using HSGameEngine.Animation;
using HSGameEngine.GameEngine.Sprite;
using HSGameEngine.GameEngine.Pattern;
using HSGameEngine.GameEngine.Logic;
using HSGameEngine.GameFramework.Configuration;
using HSGameEngine.GameFramework.PropertyBolt;
using HSGameEngine.GameFramework.Logic;
using HSGameEngine.GameFramework.Logic.ChatPart;

public partial class PlayZone : BasePlayZone, ISystemHelpPart
{
    /// <summary>
    /// Builds a space-separated list of up to 50 IDs that exist in the monster or NPC config,
    /// scanning upward from the first number in TestGUIData.NPCID. For example, a start of 2000
    /// with monsters 2000, 2003 and 2005 configured gives "2000 2003 2005 ", with a trailing space.
    /// Any other sprite type matches nothing, so the scan runs its full range and returns an empty
    /// string.
    /// </summary>
    private string _CalNPCIDS(GSpriteTypes type)
    {
        // Only the first space-separated token of TestGUIData.NPCID is used as the start of the
        // scan.
        int startID = (TestGUIData.NPCID.Split(' ').Length > 0) ? LibExt.SafeToInt32(TestGUIData.NPCID.Split(' ')[0]) : 0;
        List<int> NPCID = new List<int>();

        // The scan covers startID through startID + 10000000 and ends early once 50 IDs have been
        // collected.
        for (int i = 0; i <= 10000000; ++i)
        {
            int nNpcID = startID + i;
            if (type == GSpriteTypes.Monster)
            {
                if (ConfigMonsters.MonsterXmlNode.ContainsKey(nNpcID) == true)
                {
                    NPCID.Add(nNpcID);
                    if (NPCID.Count >= 50)
                        break;
                    continue;
                }
            }
            else if (type == GSpriteTypes.NPC)
            {
                if (ConfigNPCs.NPCVODict.ContainsKey(nNpcID) == true)
                {
                    NPCID.Add(nNpcID);
                    if (NPCID.Count >= 50)
                        break;
                    continue;
                }
            }
        }

        string NPCIDS = string.Empty;

        foreach (int id in NPCID)
        {
            // Every ID is followed by a space, so a non-empty result always ends with one.
            NPCIDS += id + " ";
        }
        return NPCIDS;
    }

    public void OnF1new()
    {
    }

    /// <summary>
    /// Cycles PanelIndex through 0 to 4, and the menu shows while the index is nonzero. With the
    /// menu hidden and index 0, a press sets index 1 and shows it. With the menu shown, a press
    /// increments the index, and from 4 it wraps to 5 % 5 = 0, which hides the menu. With the menu
    /// hidden but the index nonzero, the index is kept and the menu is shown again. Presses within
    /// 0.2 s of the last accepted one are ignored.
    /// </summary>
    public void OnF1()
    {
        //测试指令径CD保护
        if (Time.fixedTime - lastF12Time[0] < 0.2f)
            return;
        // Only accepted presses move the timestamp, so rapid repeats cannot keep extending the
        // lockout.
        lastF12Time[0] = Time.fixedTime;

        if (!showMenu)
        {
            if (PanelIndex == 0) PanelIndex++;
        }
        else
        {
            PanelIndex++;
        }
        PanelIndex = PanelIndex % 5;


        if (PanelIndex != 0)
        {
            showMenu = true;
        }
        else
        {
            showMenu = false;

            return;
        }
        return;
    }

    /// <summary>
    /// When show is true, this runs at most every 2 seconds, tracked in lastF12Time slot 20. It
    /// checks the cells around the leader and keeps one cube in TestGUIData.ZuDangPoints on each
    /// cell the leader cannot move to. A cube is removed once its cell becomes walkable. When show
    /// is false, every cube is destroyed and the dictionary is emptied.
    /// </summary>
    private void RefreshZuDangCube(bool show)
    {
        if (show)
        {
            if (Time.fixedTime - lastF12Time[20] > 2f)
            {
                lastF12Time[20] = Time.fixedTime;

                int curPosX = (int)LeaderInfo.LeaderPos.x;
                int curPosY = (int)LeaderInfo.LeaderPos.z;

                // ClientViewGridArray is read as x,y offset pairs, so 564 entries give 282 cells.
                // The array must hold at least 564 values.
                for (int i = 0; i < 564; i += 2)
                {
                    int newX = TestGUIData.ClientViewGridArray[i] + curPosX;
                    int newY = TestGUIData.ClientViewGridArray[i + 1] + curPosY;

                    // Packs the cell with x in the high bits and y in the low 16 bits. For
                    // example, cell (3, 7) gives 3 * 65536 + 7 = 196615. Keys stay distinct only
                    // while y is within 0 to 65535.
                    int posKey = (newX << 16) + newY;

                    bool canMove = false;
                    // If CanMove throws, the exception is swallowed and canMove stays false, so
                    // the cell is treated as blocked.
                    try
                    {
                        canMove = ChuanQiUtils.CanMove(Global.Data.GameScene.GetLeader(), newX, newY);
                    }
                    catch (Exception)
                    {

                    }

                    GameObject cubeObj;
                    if (TestGUIData.ZuDangPoints.TryGetValue(posKey, out cubeObj))
                    {
                        if (canMove)
                        {
                            TestGUIData.ZuDangPoints.Remove(posKey);
                            UnityEngine.Object.Destroy(cubeObj);
                        }
                    }
                    else
                    {
                        if (!canMove)
                        {
                            GameObject testCube = Resources.Load("Prefabs/Test/TestCude") as GameObject;

                            // If the prefab fails to load, nothing is stored for the cell, so the
                            // next refresh tries again.
                            if (null != testCube)
                            {
                                testCube = SpawnManager.Instantiate(testCube) as GameObject;
                                // The 0.5 offsets centre the cube on the cell, and the height is
                                // fixed.
                                testCube.transform.localPosition = new Vector3(newX + 0.5f, 51.1f, newY + 0.5f);
                                TestGUIData.ZuDangPoints[posKey] = testCube;
                            }
                        }

                    }
                }
            }
        }
        else
        {
            if (TestGUIData.ZuDangPoints.Count > 0)
            {
                foreach (GameObject cube in TestGUIData.ZuDangPoints.Values)
                {
                    UnityEngine.Object.Destroy(cube);
                }
                TestGUIData.ZuDangPoints.Clear();
            }


        }
    }

    /// <summary>
    /// Formats an -addid GM command from the formatted role name and the seven item fields, in
    /// parameter order, and sends it through SendGmMsg.
    /// </summary>
    public void GMGetGoodsByID(int goodsID, int count, int bind = 0, int goodsLevel = 0, int appLev = 0,
                               int luck = 0, int excellence = 0)
    {
        string content = string.Format("-addid {0} {1} {2} {3} {4} {5} {6} {7}", GetFormatRoleName(Global.Data.roleData), goodsID, count, bind, goodsLevel, appLev,
                                                                              luck, excellence);

        SendGmMsg(content);
    }

    /// <summary>
    /// Pushes a held task toward completion. If its progress DoingTaskVal1 is below the config
    /// target TargetNum1, it sends a -settaskv command that sets the progress to the target. For
    /// example, target 10 with progress 3 sends the value 10. Otherwise the task is already
    /// fulfilled and is handed to OnTestModTask to be turned in. Nothing happens if the task is not
    /// held or not configured.
    /// </summary>
    public void SetTaskToComplete(int taskID)
    {
        string taskTitle = string.Empty;

        TaskData taskData = Global.GetTaskDataByID(taskID);
        TaskVO taskVO = ConfigTasks.GetTaskXmlNodeByID(taskID);
        if (taskVO != null && taskData != null)
        {
            int taskValue = taskVO.TargetNum1;
            if (taskValue > taskData.DoingTaskVal1)
            {
                taskTitle = taskVO.Title;
                string content = string.Format("-settaskv {0} {1} 1 {2}", GetFormatRoleName(Global.Data.roleData), taskTitle, taskValue);
                SendGmMsg(content);
            }
            else
            {
                OnTestModTask(taskID);
            }
        }
    }

    /// <summary>
    /// Finds the destination NPC for the task and requests the task from that NPC. The source NPC
    /// and map code filled in by GetTaskDestNPCID are not used here.
    /// </summary>
    public void TestGetNextTask(int taskID)
    {
        TaskVO taskVO = ConfigTasks.GetTaskXmlNodeByID(taskID);

        if (taskVO != null)
        {
            int srcNPC = 0;
            int toMapCode = 0;
            int destNPCID = 0;

            Super.GetTaskDestNPCID(taskVO, ref srcNPC, ref toMapCode, ref destNPCID);
            GameInstance.Game.SpriteNewTask(destNPCID, taskID);
        }
    }

    /// <summary>
    /// Returns true only while stepping is active (nSetToTaskID &gt; 0) and a next main task was
    /// found and requested. A task ID above the target ends stepping.
    /// </summary>
    public bool OnTestCompTask(int taskID)
    {
        if (nSetToTaskID <= 0)
        {
            return false;
        }
        if (taskID > nSetToTaskID)
        {
            nSetToTaskID = -1;
            return false;
        }

        TaskVO taskVO = ConfigTasks.GetTaskXmlNodeByID(taskID);

        if (taskVO != null)
        {
            int nextTaskID = Super.GetNextMainTask(taskID);

            if (nextTaskID > 0)
            {
                TestGetNextTask(nextTaskID);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Uses &gt;= so reaching the target task itself ends stepping, refreshes all icons with false,
    /// and clears the target. Tasks before the target are driven toward completion through
    /// SetTaskToComplete.
    /// </summary>
    public bool OnTestNewTask(int taskID)
    {
        if (nSetToTaskID <= 0)
        {
            return false;
        }

        if (taskID >= nSetToTaskID)
        {
            GongnengYugaoMgr.RefreshAllIcons(false);
            nSetToTaskID = -1;
            return false;
        }

        SetTaskToComplete(taskID);
        return true;

    }

    /// <summary>
    /// Uses &gt; rather than &gt;=, so the target task itself is still turned in. A task is
    /// completed at its destination NPC only when its progress has reached the config target.
    /// Otherwise the method returns false and does nothing.
    /// </summary>
    public bool OnTestModTask(int taskID)
    {
        if (nSetToTaskID <= 0)
        {
            return false;
        }
        if (taskID > nSetToTaskID)
        {
            nSetToTaskID = -1;
            return false;
        }
        TaskData taskData = Global.GetTaskDataByID(taskID);
        TaskVO taskVO = ConfigTasks.GetTaskXmlNodeByID(taskID);
        // A missing config yields 0 here, but the next check also requires taskVO, so such a task
        // is never turned in.
        int taskValue = taskVO != null ? taskVO.TargetNum1 : 0;
        if (taskData != null && taskVO != null && taskValue <= taskData.DoingTaskVal1)
        {
            int srcNPC = 0;
            int toMapCode = 0;
            int destNPCID = 0;

            Super.GetTaskDestNPCID(taskVO, ref srcNPC, ref toMapCode, ref destNPCID);
            GameInstance.Game.SpriteCompleteTask(destNPCID, taskID, taskData.DbID, 0);
            return true;
        }
        return false;

    }

    /// <summary>
    /// Keeps the highest-ID task of class 0 and abandons every other class-0 task. For IDs seen in
    /// the order 5, 9, 7: task 5 is kept first. Task 9 is higher, so 5 is abandoned and 9 is kept.
    /// Task 7 is lower, so it is abandoned.
    /// </summary>
    public void ClearDupMainTask()
    {
        if (Global.Data.roleData.TaskDataList != null)
        {
            int maxTaskID = -1;
            int maxDbID = -1;
            foreach (TaskData taskData in Global.Data.roleData.TaskDataList)
            {
                if (Global.GetTaskClassByID(taskData.DoingTaskID) == 0)
                {
                    if (maxTaskID <= 0)
                    {
                        maxTaskID = taskData.DoingTaskID;
                        maxDbID = taskData.DbID;
                    }
                    else if (taskData.DoingTaskID > maxTaskID)
                    {
                        GameInstance.Game.SpriteAbandonTask(maxDbID, maxTaskID);
                        maxTaskID = taskData.DoingTaskID;
                        maxDbID = taskData.DbID;
                    }
                    else
                    {
                        GameInstance.Game.SpriteAbandonTask(taskData.DbID, taskData.DoingTaskID);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Spawns one goods pack for each comma-separated ID on an ellipse around the leader, with
    /// radii offset_x and offset_y, in scaled units of 100 times the world position. Pack i sits at
    /// angle angleStep * (i + 1). With 4 IDs the step is π/2, so the packs fall at π/2, π, 3π/2 and
    /// 2π. With zero offsets, every pack lands on the leader.
    /// </summary>
    public void GMGetPackedGoodsByIDs(string goodsIDs, int count, int goodsLevel = 0, int appLev = 0,
                                       int luck = 0, int excellence = 0, int offset_x = 0, int offset_y = 0)
    {
        if (string.IsNullOrEmpty(goodsIDs))
        {
            return;
        }

        string[] arrGoodsIDs = goodsIDs.Split(',');

        if (arrGoodsIDs == null || arrGoodsIDs.Length <= 0)
        {
            return;
        }

        float angleStep = 2 * Mathf.PI / arrGoodsIDs.Length;

        for (int i = 0; i < arrGoodsIDs.Length; ++i)
        {
            NewGoodsPackData goodsPackData = new NewGoodsPackData();

            goodsPackData.ownerRoleID = Global.Data.roleData.RoleID;
            goodsPackData.ownerRoleName = Global.Data.roleData.RoleName;
            // autoID is incremented twice per pack, so each pack gets two consecutive distinct
            // values. For example, starting from 10, autoID becomes 11 and goodsPackID becomes 12.
            goodsPackData.autoID = ++autoID;
            goodsPackData.goodsPackID = ++autoID;
            goodsPackData.toX = (int)(100 * LeaderInfo.LeaderPos.x + offset_x * Mathf.Cos(angleStep * (i + 1)));
            goodsPackData.toY = (int)(100 * LeaderInfo.LeaderPos.z + offset_y * Mathf.Sin(angleStep * (i + 1)));
            goodsPackData.goodsID = Global.SafeConvertToInt32(arrGoodsIDs[i]);
            goodsPackData.goodsNum = count;

            goodsPackData.productTicks = Global.GetCorrectLocalTime();
            goodsPackData.teamID = -1;
            goodsPackData.teamRoleIDs = string.Empty;
            goodsPackData.lucky = luck;
            goodsPackData.excellenceInfo = excellence;
            goodsPackData.appendPropLev = appLev;
            goodsPackData.forge_Level = 1;
            scene.ServerNewGoodsPack(goodsPackData.ownerRoleID, goodsPackData.ownerRoleName,
                               goodsPackData.autoID, goodsPackData.goodsPackID, goodsPackData.toX,
                               goodsPackData.toY, goodsPackData.goodsID, goodsPackData.goodsNum,
                               goodsPackData.productTicks, goodsPackData.teamID, goodsPackData.teamRoleIDs,
                               goodsPackData.lucky, goodsPackData.excellenceInfo, goodsPackData.appendPropLev,
                               goodsPackData.forge_Level);
        }
    }

    /// <summary>
    /// An npcID of 0 falls back to 100. The NPC is placed at the leader's scaled position, shifted
    /// along x by offset. The NPC entry is read from Config/npcs1.Xml, and if the file or the entry
    /// is missing, nothing is created.
    /// </summary>
    public void ForceCreateNPCWizard(int npcID, int dir, float offset, string resname = "")
    {
        if (npcID == 0)
        {
            npcID = 100;
        }
        NPCRole roleData = new NPCRole();
        roleData.NpcID = npcID;
        roleData.PosX = (int)(100 * LeaderInfo.LeaderPos.x + offset);
        roleData.PosY = (int)(100 * LeaderInfo.LeaderPos.z);
        roleData.MapCode = Global.Data.roleData.MapCode;
        roleData.Dir = dir;

        string xmlPath = "Config/npcs1.Xml";
        XElement xmlData = Global.GetGameResXml(xmlPath);

        if (null != xmlData)
        {
            XElement elRole = Global.GetXElement(xmlData, "NPC", "ID", npcID.ToString());
            if (null != elRole)
            {
                // The entry is serialized and parsed back before spawning. Any exception from
                // parsing or spawning is logged rather than thrown.
                roleData.RoleString = elRole.ToString();
                try
                {
                    XElement xmlNode = XElement.Parse(roleData.RoleString);
                    if (null != xmlNode)
                    {
                        _AddFadeNPC(xmlNode, roleData.PosX, roleData.PosY, roleData.MapCode, roleData.Dir);
                    }
                }
                catch (Exception ex)
                {
                    MUDebug.LogException(ex);
                }
            }
        }
    }

    /// <summary>
    /// Spawns only on the current map and otherwise returns false. The position is converted to a
    /// grid cell by integer division, so posX 1250 with GridSizeX 100 gives cell 12. For an NPC
    /// flagged IsSafe, a safe region is set around the cell with size 2. A collision region is then
    /// set from the XML before the sprite is created.
    /// </summary>
    private bool _AddFadeNPC(XElement npcXmlNode, int posX, int posY, int mapCode = -1, int dir = 0)
    {
        if (Global.Data.roleData.MapCode != mapCode)
        {
            return false;
        }

        int gridPosX = posX / scene.CurrentMapData.GridSizeX;
        int gridPosY = posY / scene.CurrentMapData.GridSizeY;

        int npcID = Global.GetXElementAttributeInt(npcXmlNode, "ID");
        NPCInfoVO npcVO = ConfigNPCs.GetNPCVOByID(npcID);
        if (npcVO.IsSafe > 0)
        {
            Global.SetPartialSafeRegion(new Point(gridPosX, gridPosY), 2);
        }

        Global.SetPartialCollideRegion(new Point(gridPosX, gridPosY), npcXmlNode);

        return _AddNewNPCEx(npcXmlNode, posX, posY, dir);
    }

    private bool _AddNewNPCEx(XElement npcXmlNode, double posX, double posY, int dir)
    {

        // Offsets the NPC ID into a separate role ID range. For example, ID 100 gives 0x7f000064,
        // which is 2130706532.
        int roleID = 0x7f000000 + Global.GetXElementAttributeInt(npcXmlNode, "ID");
        string roleName = StringUtil.substitute("Role_{0}", roleID);

        GSprite sprite = new GSprite();
        sprite.SpriteType = GSpriteTypes.NPC;
        string sName = Global.GetXElementAttributeStr(npcXmlNode, "SName");
        // When a Function attribute exists, the shown name becomes Function•SName.
        if (!string.IsNullOrEmpty(Global.GetXElementAttributeStr(npcXmlNode, "Function")))
        {
            sName = StringUtil.substitute("{0}•{1}", Global.GetXElementAttributeStr(npcXmlNode, "Function"),
                    Global.GetXElementAttributeStr(npcXmlNode, "SName"));
        }

        string soundURL = ConfigNPCs.GetNPCSoundByID(Global.GetXElementAttributeInt(npcXmlNode, "ID"));
        // A non-empty sound name is turned into a path under Audio/Npc/.
        if (soundURL.Length > 0)
        {

            soundURL = StringUtil.substitute("Audio/Npc/{0}", soundURL);
            MUDebug.Log("playSoundURL=" + soundURL);
        }

        string talkSoundURLs = ConfigNPCs.GetNPCTalkSoundByID(Global.GetXElementAttributeInt(npcXmlNode, "ID"));
        if (talkSoundURLs.Length > 0)
        {
            // Talk sounds are '|'-separated, and each one gets the same Audio/Npc/ prefix.
            string[] mutiUrls = talkSoundURLs.Split('|');
            sprite.PlayNpcTalkSoundURLs = new string[mutiUrls.Length];
            for (int i = 0; i < mutiUrls.Length; i++)
                sprite.PlayNpcTalkSoundURLs[i] = StringUtil.substitute("Audio/Npc/{0}", mutiUrls[i]);
            MUDebug.Log("talkSoundURL=" + talkSoundURLs);
        }

        sprite.PlaySoundURL = soundURL;

        // The sprite is loaded with 0xFF00 for all three name colours, the Code attribute as body
        // equipment and addToCanvas set to true, so it is added to ObjectsManager.
        _LoadSprite(sprite, roleID, Global.GetXElementAttributeInt(npcXmlNode, "Sex"), roleName, string.Empty,
                    string.Empty, sName, 0, Global.GetXElementAttributeInt(npcXmlNode, "ID"), 0xFF00, 0xFF00, 0xFF00, 0.0, 0, 0, -1.0,
                      Global.GetXElementAttributeInt(npcXmlNode, "Code"), -1, new Point((int)posX, (int)posY), dir, 0.0, 0.0, 0, true);

        int npcId = Global.GetXElementAttributeInt(npcXmlNode, "ID");
        // TestGUIData.NPCSType chooses a test override. Monster uses the NPC's own ID as
        // ExtensionID and TestGUIData.U3dName as the resource. NPC with a .unity3d name uses
        // ExtensionID 100. In both cases the shared config ResName is swapped only for the Start
        // call.
        GSpriteTypes type = (GSpriteTypes)LibExt.SafeToInt32(TestGUIData.NPCSType);
        NPCInfoVO npcInfoVO = ConfigNPCs.GetNPCVOByID(npcId);
        string resName = npcInfoVO.ResName;
        if (type == GSpriteTypes.Monster)
        {
            sprite.ExtensionID = npcInfoVO.ID;
            sprite.SpriteType = type;
            npcInfoVO.ResName = TestGUIData.U3dName;
        }
        else if (type == GSpriteTypes.NPC && TestGUIData.U3dName.EndsWith(".unity3d"))
        {
            sprite.ExtensionID = 100; // 这样修改保证Avatar动作用NPC对应的动作
            sprite.SpriteType = type;
            npcInfoVO.ResName = TestGUIData.U3dName;
        }

        sprite.Start();
        // Restores the sprite type and the config ResName after Start, so the override affects
        // only resource loading and leaves the shared NPC config unchanged.
        sprite.SpriteType = GSpriteTypes.NPC;
        npcInfoVO.ResName = resName;
        sprite.IsOpposition = false;
        // Enters the sprite into the map grid at its coordinates, passing -1, -1 as the previous
        // position.
        Global.CurrentMapData._MapGrid.MoveObject(-1, -1, sprite.cx, sprite.cy, sprite);

        return true;
    }

    /// <summary>
    /// Copies the arguments onto the sprite. Faction and otherName are assigned only when
    /// non-empty, so empty strings leave the sprite's current values. The sprite is added to
    /// ObjectsManager only when addToCanvas is true, and its action is set to Stand last.
    /// </summary>
    private void _LoadSprite(GSprite sprite, int roleID, int roleSex, string name, string faction, string otherName,
   string sname, int occupation, int extensionID, uint factionColor, uint otherNameColor, uint snameColor,
   double life, int pkMode, int pkValue, double currentMagic, int equipmentBody, int equipmentWeapon, Point coordinate,
   int direction, double lifeTotalWidth, double moveSpeed, int factionID, bool addToCanvas)
    {

        sprite.Name = name;

        sprite.RoleID = roleID;

        sprite.RoleSex = roleSex;

        sprite.FactionID = factionID;

        if (!string.IsNullOrEmpty(faction))
        {
            sprite.VFaction = faction;
        }

        if (!string.IsNullOrEmpty(otherName))
        {
            sprite.VOtherName = otherName;
        }

        sprite.VSName = sname;

        sprite.ShowName = sname;

        sprite.Occupation = occupation;

        sprite.ExtensionID = extensionID;

        sprite.FactionBrush = new SolidColorBrush(factionColor);

        sprite.OtherNameBrush = new SolidColorBrush(otherNameColor);

        sprite.SNameBrush = new SolidColorBrush(snameColor);

        sprite.VLife = life;

        sprite.PKMode = (GPKModes)pkMode;

        sprite.CurrentMagic = (int)currentMagic;

        sprite.EquipmentBody = equipmentBody;

        sprite.EquipmentWeapon = equipmentWeapon;

        sprite.cx = coordinate.X;

        sprite.cy = coordinate.Y;

        sprite.OrigCoordinate = coordinate;

        sprite.Direction = direction;

        sprite.LifeTotalWidth = lifeTotalWidth;

        sprite.SpriteMoveSpeed = moveSpeed;
        if (addToCanvas)
        {
            ObjectsManager.Add(sprite);
        }

        sprite.Action = GActions.Stand;
    }

    /// <summary>
    /// Casts a ray from every 30th screen pixel in both directions and collects the distinct hit
    /// cells relative to the leader's truncated position. The cells are sorted by Manhattan
    /// distance and logged as an error in the form {x,y}, with a comma after each. For example, a
    /// hit at (105.7, 48.2) with the leader at (100, 50) gives (5, -2). Nothing is logged without a
    /// main camera.
    /// </summary>
    private void CalcViewRegion()
    {
        int roleX = (int)LeaderInfo.LeaderPos.x;
        int roleY = (int)LeaderInfo.LeaderPos.z;

        List<Point> viewPoints = new List<Point>();

        Camera cam = Global.MainCamera;
        if (null != cam)
        {
            for (int x = 0; x < Screen.width; x += 30)
            {
                for (int y = 0; y < Screen.height; y += 30)
                {
                    Ray ray = cam.ScreenPointToRay(new Vector3(x, y));
                    RaycastHit hitData;
                    if (Physics.Raycast(ray, out hitData, Mathf.Infinity))
                    {
                        Point gridPoint = new Point((int)hitData.point.x - roleX, (int)hitData.point.z - roleY);
                        if (!viewPoints.Contains(gridPoint))
                        {
                            viewPoints.Add(gridPoint);
                        }
                    }
                }
            }

            // The sort key is |x| + |y|. Cells at equal distance keep no defined order.
            viewPoints.Sort((x, y) =>
            {
                return Mathf.Abs(x.X) + Mathf.Abs(x.Y) - Mathf.Abs(y.X) - Mathf.Abs(y.Y);
            });

            StringBuilder sb = new StringBuilder();
            foreach (Point pt in viewPoints)
            {
                // Doubled braces print literal braces around each pair.
                sb.AppendFormat("{{{0},{1}}},", pt.X, pt.Y);
            }

            UnityEngine.Debug.LogError(sb.ToString());
        }
    }



    /// <summary>
    /// Joins the IDs of every bag item with commas and sends two quick-sale requests on the same
    /// list, first with mode 2 and then with mode 1. An empty bag sends an empty string.
    /// </summary>
    private void OneKeyDestoryGoods()
    {
        string GoodsIDSStr = string.Empty;

        foreach (GoodsData goodsData in Global.Data.roleData.GoodsDataList)
        {
            if (GoodsIDSStr.Length > 0)
            {
                GoodsIDSStr += ",";
            }
            GoodsIDSStr += goodsData.Id;
        }

        GameInstance.Game.SpriteOneKeyQuickSaleOut(2, GoodsIDSStr);
        GameInstance.Game.SpriteOneKeyQuickSaleOut(1, GoodsIDSStr);
    }

    /// <summary>
    /// Does nothing while a timer already exists. The first interval is 0 ms so the first tick
    /// comes at once, the tick handler then switches it to 0.1 s, and the counter restarts at 0.
    /// </summary>
    protected void StartSendSkillAttack10Per10Timer()//开始做10次攻击/时间换攻击速度
    {
        if (SkillAttack10Per10Timer != null)
        {
            return;
        }

        SkillAttack10Per10Timer = new DispatcherTimer("SkillAttack10Per10Timer" + UnityEngine.Random.Range(0, int.MaxValue));
        SkillAttack10Per10Timer.Interval = TimeSpan.FromMilliseconds(0);
        SkillAttack10Per10Timer.Tick = new DispatcherTimerEventHandler(SkillAttack10Per10Timer_Tick);
        SkillAttack10Per10Timer.Start();
        SkillAttackAmount = 0;
    }

    private void StopSkillAttack10Per10Timer()//停止做10次攻击/时间换攻击速度
    {
        if (SkillAttack10Per10Timer != null)
        {
            // The handler is detached before Stop and the field is cleared, so a later start
            // creates a fresh timer.
            SkillAttack10Per10Timer.Tick = null;
            SkillAttack10Per10Timer.Stop();
            SkillAttack10Per10Timer = null;
        }
    }

    /// <summary>
    /// Each tick attacks once for each ID in skillAttackIdList: action type 0 does a normal attack,
    /// and any other type casts the skill at point (-1, -1). After 100 ticks the timer stops, which
    /// is roughly 10 seconds at 0.1 s per tick.
    /// </summary>
    protected void SkillAttack10Per10Timer_Tick(object sender, object e)//做10次攻击/时间换攻击速度
    {
        if (SkillAttack10Per10Timer.Interval.Ticks <= 0)
        {
            SkillAttack10Per10Timer.Interval = TimeSpan.FromSeconds(0.1);
        }
        ++SkillAttackAmount;
        MUDebug.Log("SkillAttack10Per10Timer:{0}", SkillAttackAmount);
        if (skillAttackIdList.Count > 0)
        {
            foreach (int id in skillAttackIdList)
            {
                if (ConfigMagicInfos.GetSkillActionType(id) == 0)
                {
                    Global.Data.GameScene.DoAttack(false);
                }
                else
                {
                    Global.Data.GameScene.DoMagicAttack(id, new Point(-1, -1), null, false, true);
                }
            }
        }
        if (SkillAttackAmount >= 100)
        {
            StopSkillAttack10Per10Timer();
        }

    }

    public static void GetUnzipXMLFiles()
    {
    }

    /// <summary>
    /// Destroys both gloryhall objects and clears their fields. Returning true lets the window
    /// close.
    /// </summary>
    private bool OnGloryhallWindowClosing(object s, EventArgs e)
    {
        UnityEngine.Object.Destroy(mZhanMengLianSaiGloryhallPart.gameObject);
        UnityEngine.Object.Destroy(mZhanMengLianSaiGloryhallPartWind.gameObject);
        mZhanMengLianSaiGloryhallPart = null;
        mZhanMengLianSaiGloryhallPartWind = null;
        return true;
    }
    private void OnGloryhallDialogSelected(object s, DPSelectedItemEventArgs e)
    {
        // Only a selection of type 0 tears down the gloryhall objects.
        if (e != null && e.Type == 0)
        {
            UnityEngine.Object.Destroy(mZhanMengLianSaiGloryhallPart.gameObject);
            UnityEngine.Object.Destroy(mZhanMengLianSaiGloryhallPartWind.gameObject);
            mZhanMengLianSaiGloryhallPart = null;
            mZhanMengLianSaiGloryhallPartWind = null;
        }
    }
    private static void OnQuitGameSelected(object sender, DPSelectedItemEventArgs e)
    {
        Application.Quit();
    }
    private static void OnEmptyDialogSelected(object sender, DPSelectedItemEventArgs args)
    {
    }
    private static void OnHintDialogSelected(object s, DPSelectedItemEventArgs args)
    {
        if (args.ID == 0)
        {

        }
    }
    private static void OnNoticeDialogSelected(object sender, DPSelectedItemEventArgs args)
    {
        if (args.ID == 0)
        {
        }
    }
    private static void OnTipDialogSelected(object sender, DPSelectedItemEventArgs args)
    {
        if (args.ID == 0)
        {
        }
    }
    private static void OnZhanMengLianSaiEnterSelected(object sender, DPSelectedItemEventArgs e)
    {
        // Selecting ID 0 sends the enter request with 0.
        if (e.ID == 0)//退出
        {
            GameInstance.Game.SendZhanMengLianSaiCompetitionEnter(0);
        }
    }
    private static void OnAutoSelectTimeout(object s, DPSelectedItemEventArgs e)
    {
        // Logs which option was picked automatically when the dialog timed out.
        MUDebug.Log(Global.GetLang("时间到,自动选择") + e.ID);
    }
}
