/*
 * Client side of the server link. One static instance turns each game action into a
 * colon-separated text command and passes it to GameServer.Receive. Every command reads the RoleID
 * from Global.Data.roleData, so that must be set before the first send.
 */
using HSGameEngine.GameFramework.Logic;

namespace HSGameEngine.GameEngine.Network.PartBuilder
{
}

namespace HSGameEngine.GameFramework.Logic.ChatPart
{
}

namespace HSGameEngine.GameEngine.Network
{
    /// <summary>
    /// The client's connection: each command goes to the server as one line, the leader's RoleID first.
    /// </summary>
    public class GameInstance
    {
        public static GameInstance Game = new GameInstance();

        private void Send(string command, params object[] args)
        {
            // Example: SpriteAttack(350, 350) for role 7 sends "SpriteAttack:7:350:350". Each
            // argument is written in its default string form.
            GameServer.Receive(command + ":" + Global.Data.roleData.RoleID + ":" + string.Join(":", args));
        }

        public void SendChat(string content)
        {
            Send("SendChat", content);
        }

        public void SpriteNewTask(int npcID, int taskID)
        {
            Send("SpriteNewTask", npcID, taskID);
        }

        public void SpriteCompleteTask(int npcID, int taskID, int dbID, int useYuanBao)
        {
            // The task is named by both its config ID and its DbID from TaskData.
            Send("SpriteCompleteTask", npcID, taskID, dbID, useYuanBao);
        }

        public void SpriteAbandonTask(int dbID, int taskID)
        {
            Send("SpriteAbandonTask", dbID, taskID);
        }

        public void SpriteOneKeyQuickSaleOut(int mode, string goodsIDs)
        {
            // goodsIDs travels as a single field, whatever separators it contains.
            Send("SpriteOneKeyQuickSaleOut", mode, goodsIDs);
        }

        public void SendZhanMengLianSaiCompetitionEnter(int type)
        {
            Send("SendZhanMengLianSaiCompetitionEnter", type);
        }

        public void SpriteAttack(int posX, int posY)
        {
            Send("SpriteAttack", posX, posY);
        }

        public void SpriteMagicAttack(int magicCode, int posX, int posY, int targetRoleID)
        {
            Send("SpriteMagicAttack", magicCode, posX, posY, targetRoleID);
        }
    }
}
