/*
 * Drives a PlayZone through simulated Unity frames and checks the server messages and scene
 * objects it produces. Each test is built on the same setup: the shared static state is cleared,
 * the logged-in role is installed, a main camera is created, the zone is attached to a GameObject
 * and one frame is run. Panels are reached by pressing F1 through Host.RunFrame, and buttons are
 * clicked by label with text typed into named fields. Results are read from GameServer.Received,
 * ObjectsManager.Objects, Host.Drawn and TestGUIData.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using Server.Data;
using HSGameEngine.Drawing;
using HSGameEngine.GameEngine.Logic;
using HSGameEngine.GameEngine.Sprite;
using HSGameEngine.GameFramework.Configuration;
using HSGameEngine.GameFramework.Logic;

// The program as Unity joins it: the role's login data, the main camera, the PlayZone on a GameObject, and frames.
public class PlayZoneTests
{
    private PlayZone zone;
    /// <summary>
    /// RoleID 7 and the name Hero are what the expected command strings embed, and position 350,350
    /// is what SpriteAttack reports later.
    /// </summary>
    private RoleData role = new RoleData { RoleID = 7, RoleName = "Hero", MapCode = 1, PosX = 350, PosY = 350, TaskDataList = new List<TaskData>(), GoodsDataList = new List<GoodsData>() };

    /// <summary>
    /// xUnit builds a new instance for every test, so this constructor is the per-test reset.
    /// </summary>
    public PlayZoneTests()
    {
        // These collections are static, so without clearing them one test's messages, objects and
        // cubes would leak into the next.
        GameServer.Received.Clear();
        GameObject.Live.Clear();
        TestGUIData.NPCID = TestGUIData.NPCSType = TestGUIData.U3dName = string.Empty;
        TestGUIData.ZuDangPoints.Clear();
        Global.Data.roleData = role;
        // The camera must exist before the zone is added, because the zone is created and run for
        // a frame right after.
        new GameObject("Main Camera").AddComponent<Camera>().transform.localPosition = new Vector3(3.5f, 20f, 3.5f);
        zone = new GameObject("PlayZone").AddComponent<PlayZone>();
        Host.RunFrame(1f);
    }

    /// <summary>
    /// Each press runs in its own 0.3 s frame, slower than the quick-repeat gap that F1 ignores, so
    /// every press counts.
    /// </summary>
    private static void OpenPanel(int panelIndex)
    {
        for (int i = 0; i < panelIndex; i++)
        {
            Host.RunFrame(0.3f, KeyCode.F1);
        }
    }

    [Fact]
    public void F1CyclesPanelsAndIgnoresQuickSecondPress()
    {
        for (int panel = 1; panel <= 4; panel++)
        {
            Host.RunFrame(0.3f, KeyCode.F1);
            Assert.Equal("Panel " + panel, Host.Drawn[0]);
        }
        // A fifth press closes the panels, so nothing is drawn.
        Host.RunFrame(0.3f, KeyCode.F1);
        Assert.Empty(Host.Drawn);
        Host.RunFrame(0.3f, KeyCode.F1);
        // A press only 0.1 s after the previous one is ignored, so panel 1 stays open.
        Host.RunFrame(0.1f, KeyCode.F1);
        Assert.Equal("Panel 1", Host.Drawn[0]);
    }

    [Fact]
    public void PanelListsNPCAndMonsterIDsFromStartID()
    {
        OpenPanel(1);
        // The listing starts at the typed start ID 101.
        Host.RunFrame(0.3f, click: "NPC IDs", field: "NPCID", text: "101 9");
        Assert.Contains("101 105 ", Host.Drawn);
        // An empty field lists monster IDs from the lowest one, 1001.
        Host.RunFrame(0.3f, click: "Monster IDs", field: "NPCID", text: "");
        Assert.Contains("1001 1002 1010 ", Host.Drawn);
    }

    [Fact]
    public void PanelCreatesNPCAtLeaderWithModelOverride()
    {
        OpenPanel(1);
        Host.RunFrame(0.3f, click: "Create NPC", field: "NPCID", text: "100");
        GSprite npc = ObjectsManager.Objects.Single();
        // The NPC is placed at pixel 400,300 and occupies grid cell (4,3), which then blocks
        // movement.
        Assert.Equal(new[] { 400, 300 }, new[] { npc.cx, npc.cy });
        Assert.Equal("npc_guard.unity3d", npc.Model.name);
        Assert.Contains(npc, Global.CurrentMapData._MapGrid.CellObjects[new Point(4, 3)]);
        Assert.False(ChuanQiUtils.CanMove(npc, 4, 3));

        // A typed type and model name override only the model that is shown: the sprite stays an
        // NPC and the NPC config entry keeps its own ResName.
        Host.Typed["NPCSType"] = ((int)GSpriteTypes.Monster).ToString();
        Host.Typed["U3dName"] = "monster_wolf.unity3d";
        Host.RunFrame(0.3f, click: "Create NPC", field: "NPCID", text: "101");
        Assert.Equal("monster_wolf.unity3d", ObjectsManager.Objects.Last().Model.name);
        Assert.Equal(GSpriteTypes.NPC, ObjectsManager.Objects.Last().SpriteType);
        Assert.Equal("npc_smith.unity3d", ConfigNPCs.GetNPCVOByID(101).ResName);

        Host.Typed["NPCSType"] = ((int)GSpriteTypes.NPC).ToString();
        // A model name without the .unity3d suffix is not used, and the config resource is used
        // instead.
        Host.RunFrame(0.3f, click: "Create NPC", field: "U3dName", text: "monster_wolf");
        Assert.Equal("npc_smith.unity3d", ObjectsManager.Objects.Last().Model.name);
    }

    [Fact]
    public void PanelToggleShowsCubesOnBlockedCellsOnly()
    {
        OpenPanel(1);
        Host.RunFrame(0.3f, click: "Create NPC", field: "NPCID", text: "101");
        OpenPanel(2);
        Host.RunFrame(0.3f, click: "Blocked cells");
        // A long frame gives the toggle time to build its cubes.
        Host.RunFrame(2.5f);
        // Copied because ZuDangPoints is emptied when the toggle is switched off.
        Dictionary<int, GameObject> cubes = new Dictionary<int, GameObject>(TestGUIData.ZuDangPoints);
        // Cube keys pack a cell as (x << 16) + y, so cell (4,3) is 262147.
        Assert.Contains((4 << 16) + 3, cubes.Keys);
        Assert.Contains((-1 << 16) + 3, cubes.Keys);
        Assert.DoesNotContain((3 << 16) + 3, cubes.Keys);
        Assert.DoesNotContain((5 << 16) + 3, cubes.Keys);
        // The cube sits at the cell centre, 4 + 0.5.
        Assert.Equal(4.5f, cubes[(4 << 16) + 3].transform.localPosition.x);

        Host.RunFrame(0.3f, click: "Blocked cells");
        Host.RunFrame(0.3f);
        Assert.Empty(TestGUIData.ZuDangPoints);
        // Switching off also destroys the cube GameObjects, not only the dictionary entries.
        Assert.DoesNotContain(GameObject.Live, cubes.ContainsValue);
    }

    [Fact]
    public void PanelLogsViewRegionRelativeToLeaderNearestFirst()
    {
        OpenPanel(3);
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        // Console output is captured, and it is restored before any assert so that a failure
        // cannot leave it redirected.
        Console.SetOut(output);
        Host.RunFrame(0.3f, click: "View region");
        Console.SetOut(console);
        // The numbers are read in pairs, each pair being an x and y offset from the leader.
        int[] offsets = Regex.Matches(output.ToString(), @"-?\d+").Select(m => int.Parse(m.Value)).ToArray();
        // Each pair gives a Manhattan distance, for example (-2,1) gives 3, and these must never
        // decrease.
        int[] distances = offsets.Chunk(2).Select(cell => Math.Abs(cell[0]) + Math.Abs(cell[1])).ToArray();
        Assert.Equal(distances.OrderBy(d => d), distances);
        // 564 numbers are 282 cells, which must match the stored view grid.
        Assert.Equal(TestGUIData.ClientViewGridArray, offsets.Take(564));
    }

    [Fact]
    public void GMGetGoodsByIDSendsAddIDCommand()
    {
        zone.GMGetGoodsByID(1001, 2, 1, 3, 4, 5, 6);
        Assert.Equal("SendChat:7:-addid Hero 1001 2 1 3 4 5 6", GameServer.Received.Single());
    }

    [Fact]
    public void GMGetPackedGoodsByIDsPutsPacksOnEllipseAroundLeader()
    {
        // Packs go round an ellipse centred at 300,300 with x radius 200 and y radius 100, in the
        // order +y, -x, -y, +x.
        zone.GMGetPackedGoodsByIDs("2001,2002,2003,2004", 1, offset_x: 200, offset_y: 100);
        // An empty ID list adds no packs.
        zone.GMGetPackedGoodsByIDs("", 1);
        List<GSprite> packs = ObjectsManager.Objects.FindAll(sprite => sprite.SpriteType == GSpriteTypes.GoodsPack);
        Assert.Equal(new[] { "2001 300,400", "2002 100,300", "2003 300,200", "2004 500,300" }, packs.Select(p => p.ExtensionID + " " + p.cx + "," + p.cy));
        // Each pack gets its own RoleID.
        Assert.Equal(4, packs.Select(p => p.RoleID).Distinct().Count());
    }

    [Fact]
    public void PanelRunsQuestsToTargetTask()
    {
        role.TaskDataList.Add(new TaskData { DbID = 11, DoingTaskID = 1 });
        OpenPanel(2);
        Host.RunFrame(0.3f, click: "Run to task", field: "SetToTaskID", text: "3");
        // For each step the progress is set to the task's target, and the test hooks are then
        // called in order: modify, complete, then new task.
        for (int taskID = 1; taskID < 3; taskID++)
        {
            TaskData taskData = role.TaskDataList.Single();
            taskData.DoingTaskVal1 = ConfigTasks.GetTaskXmlNodeByID(taskID).TargetNum1;
            Assert.True(zone.OnTestModTask(taskID));
            role.TaskDataList.Clear();
            Assert.True(zone.OnTestCompTask(taskID));
            role.TaskDataList.Add(new TaskData { DbID = 11 + taskID, DoingTaskID = taskID + 1 });
            // Only task 2 reports a new task. Task 3 is the target, so it returns false.
            Assert.Equal(taskID < 2, zone.OnTestNewTask(taskID + 1));
        }
        Assert.Equal(new[]
        {
            "SendChat:7:-settaskv Hero Report to the elder 1 1", "SpriteCompleteTask:7:105:1:11:0", "SpriteNewTask:7:105:2",
            "SendChat:7:-settaskv Hero Hunt wolves 1 5", "SpriteCompleteTask:7:105:2:12:0", "SpriteNewTask:7:101:3",
        }, GameServer.Received);
        Assert.Equal(new[] { 1 }, GongnengYugaoMgr.OpenIconIDs);
        // Once the target is reached, none of the hooks act on it.
        Assert.False(zone.OnTestModTask(3) || zone.OnTestCompTask(3) || zone.OnTestNewTask(3));

        // With progress 1, running to task 4 completes task 3 using DbID 13.
        role.TaskDataList.Single().DoingTaskVal1 = 1;
        Host.RunFrame(0.3f, click: "Run to task", field: "SetToTaskID", text: "4");
        Assert.Equal("SpriteCompleteTask:7:101:3:13:0", GameServer.Received.Last());
        Assert.False(zone.OnTestCompTask(5));
        Assert.False(zone.OnTestNewTask(4));
    }

    [Fact]
    public void ClearDupMainTaskAbandonsAllButHighestMainTask()
    {
        int[] taskIDs = { 2, 4, 50, 3, 1 };
        role.TaskDataList.AddRange(taskIDs.Select(id => new TaskData { DbID = 20 + id, DoingTaskID = id }));
        zone.ClearDupMainTask();
        // Abandons follow list order, so 2, 3 and 1 go, while 4 and 50 are left.
        Assert.Equal(new[] { "SpriteAbandonTask:7:22:2", "SpriteAbandonTask:7:23:3", "SpriteAbandonTask:7:21:1" }, GameServer.Received);
    }

    [Fact]
    public void PanelDestroysAllGoods()
    {
        role.GoodsDataList.AddRange(new[] { new GoodsData { Id = 501 }, new GoodsData { Id = 502 }, new GoodsData { Id = 503 } });
        OpenPanel(2);
        Host.RunFrame(0.3f, click: "Destroy all goods");
        // Two sale-out messages are sent, type 2 and then type 1, each carrying every goods ID
        // joined by commas.
        Assert.Equal(new[] { "SpriteOneKeyQuickSaleOut:7:2:501,502,503", "SpriteOneKeyQuickSaleOut:7:1:501,502,503" }, GameServer.Received);
    }

    [Fact]
    public void PanelFiresSkillsHundredTimesTenthOfSecondApart()
    {
        OpenPanel(4);
        Host.RunFrame(0.3f, click: "Skill attack 10s", field: "SkillIDS", text: "1,2");
        List<float> tickTimes = new List<float>();
        // 400 frames of 1/32 s make 12.5 s. The second click at frame 100, about 3.1 s in, must
        // not add ticks.
        for (int frame = 0; frame < 400; frame++)
        {
            int sent = GameServer.Received.Count;
            Host.RunFrame(1f / 32, click: frame == 100 ? "Skill attack 10s" : null);
            if (GameServer.Received.Count > sent)
            {
                tickTimes.Add(Time.fixedTime);
            }
        }
        // Each tick sends both skills: skill 1 as a plain attack at the leader's position and
        // skill 2 as a magic attack.
        Assert.Equal(new[] { "SpriteAttack:7:350:350", "SpriteMagicAttack:7:2:-1:-1:-1" }, GameServer.Received.Take(2));
        Assert.Equal(200, GameServer.Received.Count);
        Assert.Equal(100, tickTimes.Count);
        // Frames are 0.03125 s apart, so a 0.1 s timer fires after 3 or 4 frames, giving gaps of
        // 0.094 or 0.125 s.
        Assert.All(tickTimes.Skip(1).Zip(tickTimes, (next, last) => next - last), gap => Assert.InRange(gap, 0.09f, 0.13f));
    }
}
