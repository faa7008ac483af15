/*
 * Declares two parameterless delegate types with no return value, for use as control callbacks.
 */
namespace FenviVex.Control
{
    public delegate void ListenerHandler();

    public delegate void ListenerHandler_LeasHouse();
} 
