/*
 * Adds uid, userName and token fields to the inherited errMsg.
 */
namespace quicksdk
{

    public class UserInfo : ErrorMsg
    {
        public string uid;
        public string userName;
        public string token;
    }
}
