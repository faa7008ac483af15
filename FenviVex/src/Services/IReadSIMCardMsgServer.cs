/*
 * A platform contract that reports as a bool whether a SIM card is present.
 */
namespace FenviVex.Services
{
    public interface IReadSIMCardMsgServer
    {
        bool readSIMCardMsgWith_IsHasSIM();
    }
}
