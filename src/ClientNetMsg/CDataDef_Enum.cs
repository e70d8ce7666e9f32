using BaseCommon;

namespace ClientNetMsg
{
    namespace DataDef
    {
    }
}
