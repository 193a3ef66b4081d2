// Stand-in for the game server (namespace SPASProtocol): a post list that it holds (empty until a
// caller adds to it) and the last user-data backup sent to it.
using System.Collections.Generic;

namespace SPASProtocol
{
    public class Reward
    {
        public int RewardType;
        public int TypeID;
        public double Amount;
        public string Param;
    }

    public class PostInfo
    {
        public Reward Reward;
        public int SenderType;
        public string Sender;
        public int TitleType;
        public string Title;
        public int MessageType;
        public string Message;
    }

    public static class GameServer
    {
        public static readonly List<PostInfo> Posts = new List<PostInfo>();

        public static string LastBackup;

        public static void TakePost(PostInfo post)
        {
            Posts.Remove(post);
        }

        public static void BackupUserData(string userData)
        {
            LastBackup = userData;
        }
    }
}
