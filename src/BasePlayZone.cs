/*
 * On Awake, builds the scene from the role data already in Global.Data and stores it there, where
 * Global.CurrentMapData reads it. The other two methods hand name formatting and chat on to Global
 * and GameInstance.
 */
using UnityEngine;
using Server.Data;
using HSGameEngine.GameEngine.Logic;
using HSGameEngine.GameEngine.Network;

namespace HSGameEngine.GameFramework.Logic
{
    public interface ISystemHelpPart
    {
    }

    public class BasePlayZone : MonoBehaviour
    {
        protected GScene scene;

        private void Awake()
        {
            scene = new GScene(Global.Data.roleData);
            Global.Data.GameScene = scene;
        }

        public string GetFormatRoleName(RoleData roleData)
        {
            return Global.FormatShowName(roleData);
        }

        public void SendGmMsg(string content)
        {
            GameInstance.Game.SendChat(content);
        }
    }
}
