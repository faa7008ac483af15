/*
 * An empty class with only a parameterless constructor and no state.
 */
namespace FenviVex.Pages.Calendar
{
    class Class1
    {
        public Class1()
        {
        }
    }
}
