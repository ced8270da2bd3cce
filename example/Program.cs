// Does Unity's part: hands in the role's login data as the server would, makes the main camera and the
// PlayZone, then runs frames with key presses, clicks and typed fields, printing what the panel shows.
using System;
using System.Collections.Generic;
using UnityEngine;
using Server.Data;
using HSGameEngine.GameFramework.Logic;

public static class Program
{
    public static void Main()
    {
        // The role data must be set before PlayZone is added, because AddComponent runs
        // BasePlayZone.Awake at once and that builds the GScene from it.
        Global.Data.roleData = new RoleData
        {
            RoleID = 7,
            RoleName = "Hero",
            MapCode = 1,
            PosX = 350,
            PosY = 350,
            TaskDataList = new List<TaskData> { new TaskData { DbID = 11, DoingTaskID = 1 } },
            GoodsDataList = new List<GoodsData> { new GoodsData { Id = 501 }, new GoodsData { Id = 502 } },
        };
        // Adding the Camera runs its Awake, which makes it Camera.main for Global.MainCamera.
        Camera camera = new GameObject("Main Camera").AddComponent<Camera>();
        camera.transform.localPosition = new Vector3(3.5f, 20f, 3.5f);
        new GameObject("PlayZone").AddComponent<PlayZone>();

        Frame(1f);
        Frame(0.1f, KeyCode.F1);
        // A field is named by the control name set just before its TextField, and a click by the
        // button text. OnGUI draws the field before the button, so the typed value is already
        // stored when the button reads it.
        Frame(0.1f, KeyCode.None, "NPC IDs", "NPCID", "100");
        Frame(0.1f, KeyCode.None, "Monster IDs", "NPCID", "1002");
        Frame(0.1f, KeyCode.None, "Create NPC", "NPCID", "101");
        Frame(0.3f, KeyCode.F1);
        Frame(0.1f, KeyCode.None, "Run to task", "SetToTaskID", "3");
        Frame(0.1f, KeyCode.None, "Destroy all goods");
        Frame(0.3f, KeyCode.F1);
        // Ticking the toggle sets showZuDang during OnGUI. Update reads it from the next frame on,
        // so the 2.5-second frame after this one passes true to RefreshZuDangCube.
        Frame(0.1f, KeyCode.None, "Blocked cells");
        Frame(2.5f);
        Console.WriteLine("blocked-cell cubes: " + TestGUIData.ZuDangPoints.Count);
        Frame(0.1f, KeyCode.None, "View region");
        Frame(0.3f, KeyCode.F1);
        // The text "1 2" becomes skill IDs 1 and 2. The plain frames that follow advance
        // Time.fixedTime, so DispatcherTimer.Update, run in each Update, can fire timers that have
        // come due.
        Frame(0.1f, KeyCode.None, "Skill attack 10s", "SkillIDS", "1 2");
        Frame(0.1f);
        Frame(0.1f);
        Frame(0.3f, KeyCode.F1);
    }

    private static void Frame(float seconds, KeyCode key = KeyCode.None, string click = null, string field = null, string text = null)
    {
        Host.RunFrame(seconds, key, click, field, text);
        Console.WriteLine("panel: " + string.Join(" | ", Host.Drawn));
    }
}
