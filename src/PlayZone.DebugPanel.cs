/*
 * Debug panel of PlayZone. Each frame, Update passes an F1 press to OnF1, refreshes the
 * blocked-cell cubes with the current toggle state and lets DispatcherTimer.Update fire due
 * timers. While showMenu is set, OnGUI draws the panel picked by PanelIndex. Its text fields keep
 * their text between frames in fields of this class or of TestGUIData, and its buttons act on that
 * text.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Server.Tools;
using HSGameEngine.GameEngine.SilverLight;
using HSGameEngine.GameEngine.Sprite;
using HSGameEngine.GameFramework.Logic;

public partial class PlayZone
{
    private float[] lastF12Time = new float[21];
    private bool showMenu = false;
    private int PanelIndex = 0;
    /// <summary>
    /// Stays -1 until "Run to task" parses a task ID into it.
    /// </summary>
    private int nSetToTaskID = -1;
    private int autoID = 0;
    private DispatcherTimer SkillAttack10Per10Timer = null;
    private int SkillAttackAmount = 0;
    private List<int> skillAttackIdList = new List<int>();
    private MonoBehaviour mZhanMengLianSaiGloryhallPart = null;
    private MonoBehaviour mZhanMengLianSaiGloryhallPartWind = null;
    private bool showZuDang = false;
    private string NPCIDSText = string.Empty;
    private string SetToTaskText = string.Empty;
    private string SkillIDSText = string.Empty;

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.F1))
        {
            OnF1();
        }
        // Runs every frame whatever showZuDang is, so unticking the toggle also reaches
        // RefreshZuDangCube.
        RefreshZuDangCube(showZuDang);
        DispatcherTimer.Update();
    }

    /// <summary>
    /// The debug panel that OnF1 opens, one of panels 1 to 4.
    /// </summary>
    private void OnGUI()
    {
        if (!showMenu)
        {
            return;
        }
        GUILayout.Label("Panel " + PanelIndex);
        if (PanelIndex == 1)
        {
            GUI.SetNextControlName("NPCID");
            // TextField returns the edited text. Storing it back is what keeps the typing across
            // frames.
            TestGUIData.NPCID = GUILayout.TextField(TestGUIData.NPCID);
            GUI.SetNextControlName("NPCSType");
            TestGUIData.NPCSType = GUILayout.TextField(TestGUIData.NPCSType);
            GUI.SetNextControlName("U3dName");
            TestGUIData.U3dName = GUILayout.TextField(TestGUIData.U3dName);
            if (GUILayout.Button("NPC IDs"))
            {
                NPCIDSText = _CalNPCIDS(GSpriteTypes.NPC);
            }
            if (GUILayout.Button("Monster IDs"))
            {
                NPCIDSText = _CalNPCIDS(GSpriteTypes.Monster);
            }
            GUILayout.Label(NPCIDSText);
            if (GUILayout.Button("Create NPC"))
            {
                // Only the first space-separated word counts: "101 x" gives 101, and text that is
                // not a number gives 0.
                ForceCreateNPCWizard(LibExt.SafeToInt32(TestGUIData.NPCID.Split(' ')[0]), 0, 100f);
            }
        }
        else if (PanelIndex == 2)
        {
            GUI.SetNextControlName("SetToTaskID");
            SetToTaskText = GUILayout.TextField(SetToTaskText);
            if (GUILayout.Button("Run to task"))
            {
                nSetToTaskID = LibExt.SafeToInt32(SetToTaskText);
                // The current main task is the highest class-0 task the role is doing, as
                // Super.GetCurrentMainTask computes it.
                SetTaskToComplete(Super.GetCurrentMainTask());
            }
            if (GUILayout.Button("Destroy all goods"))
            {
                OneKeyDestoryGoods();
            }
        }
        else if (PanelIndex == 3)
        {
            // Update reads the new state from the next frame on.
            showZuDang = GUILayout.Toggle(showZuDang, "Blocked cells");
            if (GUILayout.Button("View region"))
            {
                CalcViewRegion();
            }
        }
        else
        {
            // Any PanelIndex other than 1 to 3, including 0, shows this skill panel.
            GUI.SetNextControlName("SkillIDS");
            SkillIDSText = GUILayout.TextField(SkillIDSText);
            if (GUILayout.Button("Skill attack 10s"))
            {
                // Spaces and commas both separate, and empty pieces drop out: "1,,2" gives [1, 2].
                // A piece that is not a number becomes 0.
                skillAttackIdList = SkillIDSText.Split(new char[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries).Select(LibExt.SafeToInt32).ToList();
                StartSendSkillAttack10Per10Timer();
            }
        }
    }
}
