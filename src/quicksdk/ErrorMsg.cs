/*
 * Holds an error message string; UserInfo inherits this field.
 */
namespace quicksdk
{
    public class ErrorMsg
    {
        public string errMsg;
    }
}
