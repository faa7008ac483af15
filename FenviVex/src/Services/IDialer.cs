/*
 * A platform contract that dials a phone number and returns a Task of bool.
 */
using System.Threading.Tasks;

namespace FenviVex.Services
{
    public interface IDialer
    {
        Task<bool> Dial(string number);
    }
}
