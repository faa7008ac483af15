/*
 * An Entry subclass with a replaceable public SearchPressed callback.
 */
using Xamarin.Forms;

namespace FenviVex.Control
{
    public class EntryExt : Entry
    {
        /// <summary>
        /// Starts as an empty lambda, so invoking it is harmless until replaced.
        /// </summary>
        public System.Action SearchPressed = () => { };

        public EntryExt()
        {
        }
    }
}
